/*
 * Holds the fields of one PBX call as strings and maps them, through Newtonsoft.Json attributes,
 * to JSON keys written in the order given by each Order value. Most properties pair
 * DefaultValue("") with DefaultValueHandling.Ignore and NullValueHandling.Ignore, so a null or
 * empty value is left out when the object is serialized. IdPbx and MyChannel follow different
 * rules, noted at each. The class is the type argument of JSONCallAnsweredResponse.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Represents the data of a PBX call.
    /// </summary>
    public class JSONCall
    {
        /// <summary>
        /// With no ignore settings, the id_pbx key is written on every serialization, as null when
        /// the property is unset.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "id_pbx")]
        public string IdPbx { get; set; }

        /// <summary>
        /// With DefaultValue("") and both Ignore settings, an ExtensionNumber of "" or null
        /// produces no ext_num key, while "201" is written as "ext_num": "201"; every property
        /// below that carries DefaultValue("") follows the same rule.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty(Order = 2, PropertyName = "ext_num", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string ExtensionNumber { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 3, PropertyName = "mac", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string MacAddress { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 4, PropertyName = "account_code", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string AccountCode { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 5, PropertyName = "my_unique_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string MyUniqueId { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 6, PropertyName = "remote_unique_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string RemoteUniqueId { get; set; }

        /// <summary>
        /// There is no DefaultValue here, so the default is null: a null value is omitted, but an
        /// empty string is still written as "my_channel": "".
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "my_channel", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string MyChannel { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 8, PropertyName = "remote_channel", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string RemoteChannel { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 9, PropertyName = "caller_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string CallerID { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 10, PropertyName = "called_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string CalledID { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 11, PropertyName = "call_type", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 12, PropertyName = "call_direction_from", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string DirectionFrom { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 13, PropertyName = "call_direction_to", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string DirectionTo { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 14, PropertyName = "call_extension_from", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string ExtensionFrom { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 15, PropertyName = "call_extension_to", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string ExtensionTo { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 16, PropertyName = "transfered", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string Transfered { get; set; }

        /// <summary>
        /// Unlike the other keys, parkExtension has no underscores, so incoming JSON must use this
        /// spelling for the value to be mapped.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty(Order = 18, PropertyName = "parkExtension", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string ParkExtension { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 19, PropertyName = "parking_account_code", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string ParkingAccountCode { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 20, PropertyName = "transfer_direction", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string TransferDirection { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 21, PropertyName = "transfer_to", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string TransferTo { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 22, PropertyName = "transfer_type", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string TransferType { get; set; }

        /// <summary>
        /// Order 23 is the highest value, so status is written last, after the transfer fields.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty(Order = 23, PropertyName = "status", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    }
}
