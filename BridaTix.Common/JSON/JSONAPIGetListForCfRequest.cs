/*
 * Declares the request wrapper for a JSONAPINumberList payload, passing
 * APIRequestType.NumbersGetListForCf to its base.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIGetListForCfRequest : JSONAPIRequest<JSONAPINumberList>
    {
        public JSONAPIGetListForCfRequest() : base(APIRequestType.NumbersGetListForCf)
        {
        }
    }
}
