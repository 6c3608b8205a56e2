/*
 * Passes Preferences_cti_saved to the JSONRequest base, with a preference values payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceCTISavedResponse : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceCTISavedResponse() : base(RequestType.Preferences_cti_saved) { }
    }
}
