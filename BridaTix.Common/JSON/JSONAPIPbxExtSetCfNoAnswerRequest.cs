using Newtonsoft.Json;
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtSetCfNoAnswerRequest : JSONAPIRequest<JSONAPIPbxCf>
    {
        /// <summary>
        /// Pairs the JSONAPIPbxCf payload with APIRequestType.PbxExtSetCfNoAnswer through the base
        /// constructor.
        /// </summary>
        public JSONAPIPbxExtSetCfNoAnswerRequest() : base(APIRequestType.PbxExtSetCfNoAnswer) { }
    }
}
