/*
 * Passes CdrDetailsGetList to the JSONAPIRequest base, with a CDR details list response as payload
 * type.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIGetCdrDetailsListResponse : JSONAPIRequest<JSONAPICdrDetailsListResponse>
    {
        public JSONAPIGetCdrDetailsListResponse() : base(APIRequestType.CdrDetailsGetList) { }
    }
}
