/*
 * Defines the CDR details list query that Json.NET serialises with fixed property names, in the
 * numbered Order, leaving out any property that is still null.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIGetCdrDetailsListReq
    {
        /// <summary>
        /// DefaultValueHandling.Ignore compares against the string default, which is null. An empty
        /// string is therefore still written, as "idCliente": "", and only unset or null values
        /// drop out. The same holds for every property below.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idCliente",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IdCliente { get; set; }

        [JsonProperty(Order = 2, PropertyName = "number",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Number { get; set; }

        [JsonProperty(Order = 3, PropertyName = "dateFrom",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string DateFrom { get; set; }

        [JsonProperty(Order = 4, PropertyName = "dateTo",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string DateTo { get; set; }

        [JsonProperty(Order = 5, PropertyName = "callType",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CallType { get; set; }

        [JsonProperty(Order = 6, PropertyName = "order",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Order { get; set; }

        /// <summary>
        /// The paging values are strings, so the JSON carries them quoted, for example
        /// "resultsPerPage": "50".
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "resultsPerPage",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ResultsPerPage { get; set; }

        /// <summary>
        /// Orders 1 to 8 leave Order 9 for the fromId property that JSONAPINumbersGetListFromIDReq
        /// adds, so fromId serialises last.
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "startFromPage",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string StartFromPage { get; set; }
    }
}
