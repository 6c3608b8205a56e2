/*
 * Passes Preferences_cti_add_values to the JSONRequest base, with a JSONPreferenceValues payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceCTIAddValuesRequest : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceCTIAddValuesRequest() : base(RequestType.Preferences_cti_add_values) { }
    }
}
