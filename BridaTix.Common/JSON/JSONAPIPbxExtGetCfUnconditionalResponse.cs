/*
 * Passes PbxExtGetCfUnconditional to the request base, using the same JSONAPIPbxCf payload as the
 * backup variant.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetCfUnconditionalResponse : JSONAPIRequest<JSONAPIPbxCf>
    {
        public JSONAPIPbxExtGetCfUnconditionalResponse() : base(APIRequestType.PbxExtGetCfUnconditional) { }
    }
}
