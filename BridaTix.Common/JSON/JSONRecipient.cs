/*
 * Names a message recipient by cti_name, which is always written, plus an optional cti_label.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace BridaTix.Common.JSON
{
    public class JSONRecipient
    {
        [JsonProperty(Order = 1, PropertyName = "cti_name")]
        public string CTI { get; set; }

        /// <summary>
        /// With DefaultValue("") and DefaultValueHandling.Ignore, a null or empty FullName leaves
        /// cti_label out of the JSON.
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "cti_label",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string FullName { get; set; }

    }
}
