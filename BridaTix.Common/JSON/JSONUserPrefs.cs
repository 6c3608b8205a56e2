/*
 * Maps four user preference strings to the JSON keys id_cti, phoneStatus, chatStatus and iconName.
 */
using Newtonsoft.Json;
using System;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// The Obsolete attribute makes the compiler warn at every use of this type.
    /// </summary>
    [Obsolete]
    public class JSONUserPrefs
    {
        [JsonProperty(Order = 1, PropertyName = "id_cti")]
        public string cti { get; set; }

        [JsonProperty(Order = 2, PropertyName = "phoneStatus")]
        public string phoneStatus { get; set; }

        [JsonProperty(Order = 3, PropertyName = "chatStatus")]
        public string chatStatus { get; set; }

        [JsonProperty(Order = 4, PropertyName = "iconName")]
        public string iconName { get; set; }
    }
}
