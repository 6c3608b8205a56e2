/*
 * Binds APIRequestType.PbxExtGetCfUnconditional to a request whose body is a JSONAPIPbxExt.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetCfUnconditionalRequest : JSONAPIRequest<JSONAPIPbxExt>
    {
        public JSONAPIPbxExtGetCfUnconditionalRequest()
            : base(APIRequestType.PbxExtGetCfUnconditional)
        {
        }
    }
}
