/*
 * Passes Preferences_client_save to the JSONRequest base, with a preference values payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceClientSaveRequest : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceClientSaveRequest() : base(RequestType.Preferences_client_save) { }
    }
}
