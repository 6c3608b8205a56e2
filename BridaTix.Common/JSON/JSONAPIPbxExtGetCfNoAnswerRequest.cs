/*
 * Declares the JSONAPIRequest wrapper for a JSONAPIPbxExt payload, passing
 * APIRequestType.PbxExtGetCfNoAnswer to its base.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetCfNoAnswerRequest : JSONAPIRequest<JSONAPIPbxExt>

    {
        public JSONAPIPbxExtGetCfNoAnswerRequest()
            : base(APIRequestType.PbxExtGetCfNoAnswer)
        {
        }
    }
}
