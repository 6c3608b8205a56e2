/*
 * Passes NumbersGetList to the request base, with a numbers-list request as payload type.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPINumbersGetListRequest : JSONAPIRequest<JSONAPINumbersGetListReq>
    {
        public JSONAPINumbersGetListRequest() : base(APIRequestType.NumbersGetList) { }
    }
}
