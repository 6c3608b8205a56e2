using Newtonsoft.Json;
namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Hold Call Fax Formats information
    /// </summary>
    public class JSONAPIFaxFormat
    {
        /// <summary>
        /// Format ID
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "formatId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FormatId { get; set; }

        /// <summary>
        /// Format Label
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "formatLabel", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FormatLabel { get; set; }
    }
}
