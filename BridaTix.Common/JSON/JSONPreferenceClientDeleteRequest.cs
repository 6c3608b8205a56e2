namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Json helper class for the JSONPreferenceClientDeleteRequest
    /// </summary>
    public class JSONPreferenceClientDeleteRequest : JSONRequest<JSONPreference>
    {
        /// <summary>
        /// JSONPreferenceClientDeleteRequest constructor
        /// </summary>
        public JSONPreferenceClientDeleteRequest() : base(RequestType.Preferences_client_delete)
        { }
    }
}
