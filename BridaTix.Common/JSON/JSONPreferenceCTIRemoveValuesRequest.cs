/*
 * Passes Preferences_cti_remove_values, using the same values payload as the add request.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceCTIRemoveValuesRequest : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceCTIRemoveValuesRequest() : base(RequestType.Preferences_cti_remove_values) { }
    }
}
