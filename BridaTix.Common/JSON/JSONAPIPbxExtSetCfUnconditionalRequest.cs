namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Json class for the client SetCfUnconditional requests
    /// </summary>
    public class JSONAPIPbxExtSetCfUnconditionalRequest : JSONAPIRequest<JSONAPIPbxCf>
    {
        /// <summary>
        /// Constructor for JSONAPIPbxExtSetCfUnconditionalRequest class.
        /// </summary>
        public JSONAPIPbxExtSetCfUnconditionalRequest() :
            base(APIRequestType.PbxExtSetCfUnconditional)
        {
        }
    }
}
