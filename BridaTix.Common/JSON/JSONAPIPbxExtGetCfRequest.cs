/*
 * Uses the same JSONAPIPbxExt payload as the no-answer variant, but is tagged
 * APIRequestType.PbxExtGetCf.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetCfRequest : JSONAPIRequest<JSONAPIPbxExt>
    {
        public JSONAPIPbxExtGetCfRequest() : base(APIRequestType.PbxExtGetCf)
        {
        }
    }
}
