/*
 * Keepalive ping payload; its timestamp key is left out when TimeStamp is null or empty.
 */
using Newtonsoft.Json;


namespace BridaTix.Common.JSON
{
    public class JSONPingData
    {
        [JsonProperty(Order = 1, PropertyName = "timestamp", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string TimeStamp { get; set; }
    }
}
