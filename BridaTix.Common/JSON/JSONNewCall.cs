/*
 * Call payload whose three properties map to the JSON keys account_code, number1 and number2,
 * serialized in that order.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONNewCall
    {
        [JsonProperty(Order = 1, PropertyName = "account_code")]
        public string CallID { get; set; }

        [JsonProperty(Order = 2, PropertyName = "number1")]
        public string CallerNumber { get; set; }

        [JsonProperty(Order = 3, PropertyName = "number2")]
        public string CalledNumber { get; set; }
    }
}
