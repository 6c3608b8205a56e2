using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetListResponse : JSONAPIRequest<JSONAPIPbxExt>
    {
        /// <summary>
        /// Pairs the JSONAPIPbxExt payload with APIRequestType.PbxExtGetList through the base
        /// constructor.
        /// </summary>
        public JSONAPIPbxExtGetListResponse() : base(APIRequestType.PbxExtGetList) { }
    }
}
