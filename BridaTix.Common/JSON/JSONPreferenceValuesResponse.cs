namespace BridaTix.Common.JSON
{
    /// <summary>
    /// JSONPreferenceValuesResponse class. Json class to support te response from the manage
    /// </summary>
    public class JSONPreferenceValuesResponse : JSONRequest<JSONPreferenceValues>
    {
        /// <summary>
        /// Constructor for JSONPreferenceValuesResponse class
        /// </summary>
        public JSONPreferenceValuesResponse() : base(RequestType.Preferences_values)
        { }
    }
}
