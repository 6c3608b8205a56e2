/*
 * Binds APIRequestType.PbxExtSetCfFollowMe to a request whose body is a JSONAPIPbxCf.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtSetCfFollowMeRequest : JSONAPIRequest<JSONAPIPbxCf>
    {
        public JSONAPIPbxExtSetCfFollowMeRequest()
            : base(APIRequestType.PbxExtSetCfFollowMe)
        {
        }
    }
}
