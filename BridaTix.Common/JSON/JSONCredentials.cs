/*
 * Login credentials serialized with Newtonsoft.Json. cti and pwd come first and have no ignore
 * settings of their own, so under default serializer settings they appear even when null. The
 * optional fields follow.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONCredentials
    {
        /// <summary>
        /// Order fixes each property's position in the output; lower numbers are written first.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "cti")]
        public string CTI { get; set; }

        [JsonProperty(Order = 2, PropertyName = "pwd")]
        public string Password { get; set; }

        /// <summary>
        /// DefaultValue("") together with DefaultValueHandling.Ignore drops an empty value as well
        /// as a null one, e.g. OnlineStatus = "" produces no online_status key.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "online_status", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string OnlineStatus { get; set; }

        /// <summary>
        /// The same rule applies to every optional field below, so each one is written only when it
        /// holds a non-empty string.
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "id_pbx", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string PBX { get; set; }

        [JsonProperty(Order = 5, PropertyName = "ext_num", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string ExtNum { get; set; }

        [JsonProperty(Order = 6, PropertyName = "ext_num_preference_type", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string ExtNumPrefrerenceType { get; set; }

        /// <summary>
        /// The managed_number fields are omitted independently of the ext_num fields.
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "managed_number", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string ManagedNumber { get; set; }

        [JsonProperty(Order = 8, PropertyName = "managed_number_preference_type", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string ManagedNumberPrefrerenceType { get; set; }
    }
}
