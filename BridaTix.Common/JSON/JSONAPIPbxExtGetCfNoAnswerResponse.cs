/*
 * Message typed as PbxExtGetCfNoAnswer whose payload is a JSONAPIPbxCf.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetCfNoAnswerResponse : JSONAPIRequest<JSONAPIPbxCf>
    {
        public JSONAPIPbxExtGetCfNoAnswerResponse() : base(APIRequestType.PbxExtGetCfNoAnswer) { }
    }
}
