/*
 * Holds a call status reply: a request identifier, an optional PBX and extension, and the list of
 * calls. The constructor creates an empty CallsList, so the list is non-null unless a caller
 * assigns null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;

namespace BridaTix.Common.JSON
{
    public class JSONCallsStatus
    {
        public JSONCallsStatus()
        {
            CallsList = new List<JSONCall>();
        }
        /// <summary>
        /// This property has no ignore settings, so it is always written, as null when unset.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "request_identifier")]
        public string RequestIdentifier { get; set; }

        /// <summary>
        /// DefaultValue("") makes the empty string the default, so with DefaultValueHandling.Ignore
        /// both null and "" are left out of the output.
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "id_pbx",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string PbxID { get; set; }

        [JsonProperty(Order = 3, PropertyName = "ext_num",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string ExtNum { get; set; }

        /// <summary>
        /// An empty list is neither null nor the declared default, so it is written as []. When
        /// reading, Json.NET by default adds items to the list created in the constructor.
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "calls_list",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(null)]
        public List<JSONCall> CallsList { get; set; }

    }
}
