using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtSetCfRequest : JSONAPIRequest<JSONAPIPbxCf>
    {
        /// <summary>
        /// Pairs the JSONAPIPbxCf payload with APIRequestType.PbxExtSetCf through the base
        /// constructor.
        /// </summary>
        public JSONAPIPbxExtSetCfRequest() : base(APIRequestType.PbxExtSetCf) { }
    }
}
