namespace BridaTix.Common.JSON
{
    /// <summary>
    /// JSONAPIPbxSetCfFollowMeResponse class. Represents the response of a PbxExtSetCfFollowMe
    /// </summary>
    public class JSONAPIPbxSetCfFollowMeResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        /// <summary>
        ///  JSONAPIPbxSetCfFollowMeResponse class. Constructor
        /// </summary>
        public JSONAPIPbxSetCfFollowMeResponse() :
            base(APIRequestType.PbxExtSetCfFollowMe)
        {
        }
    }
}
