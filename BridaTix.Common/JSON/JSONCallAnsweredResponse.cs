namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Json helper class for managing the reply for JSONCall
    /// </summary>
    public class JSONCallAnsweredResponse : JSONRequest<JSONCall>
    {
        /// <summary>
        /// Constructor for the JSONCallAnsweredResponse json class
        /// </summary>
        public JSONCallAnsweredResponse() : base(RequestType.Vpbx_call_answered)
        { }
    }
}
