using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /**
     * Request fields for the service; same data as JSONAPIGetCdrDetailsListReq
     * plus the starting record id.
     */
    public class JSONAPINumbersGetListFromIDReq : JSONAPIGetCdrDetailsListReq
    {
        /// <summary>
        /// Order 9 places fromId after the eight inherited keys, and the key name differs from the
        /// property name.
        /// </summary>
        [JsonProperty(Order = 9, PropertyName = "fromId",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CdrID { get; set; }
    }
}
