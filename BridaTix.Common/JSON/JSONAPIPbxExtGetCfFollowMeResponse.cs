namespace BridaTix.Common.JSON
{
    /// <summary>
    /// JSONAPIPbxExtGetCfFollowMeResponse class
    /// </summary>
    public class JSONAPIPbxExtGetCfFollowMeResponse : JSONAPIRequest<JSONAPIPbxCf>
    {
        /// <summary>
        /// JSONAPIPbxExtGetCfFollowMeResponse class
        /// </summary>
        public JSONAPIPbxExtGetCfFollowMeResponse() :
            base(APIRequestType.PbxExtGetCfFollowMe)
        {
        }
    }
}
