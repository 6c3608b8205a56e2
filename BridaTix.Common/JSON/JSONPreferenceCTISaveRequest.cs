/*
 * Passes Preferences_cti_save to the JSONRequest base, with a preference values payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceCTISaveRequest : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceCTISaveRequest() : base(RequestType.Preferences_cti_save) { }
    }
}
