/*
 * Binds APIRequestType.PbxExtSetCfNoAnswer to a message whose body is a JSONAPINumberCf.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxSetCfNoAnswerResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        public JSONAPIPbxSetCfNoAnswerResponse()
            : base(APIRequestType.PbxExtSetCfNoAnswer)
        {
        }
    }
}
