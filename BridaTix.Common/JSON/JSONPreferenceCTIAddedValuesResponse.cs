namespace BridaTix.Common.JSON
{
    /// <summary>
    /// JSONPreferenceCTIAddedValuesResponse json class
    /// </summary>
    public class JSONPreferenceCTIAddedValuesResponse : JSONRequest<JSONPreferenceValues>
    {
        /// <summary>
        ///  JSONPreferenceCTIAddedValuesResponse json class constructor
        /// </summary>
        public JSONPreferenceCTIAddedValuesResponse() : base(RequestType.Preferences_cti_added_values)
        { }
    }
}
