/*
 * Chat message payload serialized with Newtonsoft.Json. id_room and msg are written first and
 * carry no ignore settings. The other fields follow in Order and are dropped when null or equal to
 * their declared default.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONMessage
    {
        [JsonProperty(Order = 1, PropertyName = "id_room")]
        public string RoomID { get; set; }

        [JsonProperty(Order = 2, PropertyName = "msg")]
        public string MessageText { get; set; }

        /// <summary>
        /// An empty MessageID is omitted, so a message without an ID serializes to id_room, msg and
        /// whichever other fields are set.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "id_msg", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string MessageID { get; set; }

        [JsonProperty(Order = 4, PropertyName = "cti_name_sender", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string SenderCTI { get; set; }

        [JsonProperty(Order = 5, PropertyName = "cti_label_sender", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string SenderName { get; set; }

        [JsonProperty(Order = 6, PropertyName = "room_topic", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string Topic { get; set; }

        [JsonProperty(Order = 7, PropertyName = "room_type", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string RoomType { get; set; }

        /// <summary>
        /// MessageTime is kept as a plain string; no date parsing or formatting happens here.
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "msg_time", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string MessageTime { get; set; }

        /// <summary>
        /// ReceiverCTI follows the same rule as the sender fields and is written only when
        /// non-empty.
        /// </summary>
        [JsonProperty(Order = 9, PropertyName = "cti_name_receiver", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string ReceiverCTI { get; set; }

        /// <summary>
        /// Unlike the other optional fields, the default here is "1", so MessageStatus "1" is left
        /// out of the output while "" is written. The attribute does not initialize the property,
        /// so a new JSONMessage still has MessageStatus null.
        /// </summary>
        [JsonProperty(Order = 10, PropertyName = "msgstatus", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("1")]
        public string MessageStatus { get; set; }
    }
}
