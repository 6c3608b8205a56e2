/*
 * Request message typed as CdrDetailsGetListFromId, carrying a JSONAPINumbersGetListFromIDReq
 * payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPINumbersGetListFromCDRIDRequest : JSONAPIRequest<JSONAPINumbersGetListFromIDReq>
    {
        public JSONAPINumbersGetListFromCDRIDRequest() : base(APIRequestType.CdrDetailsGetListFromId) { }
    }
}
