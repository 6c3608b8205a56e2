/*
 * Passes Preferences_client_deleted to the JSONRequest base, with a preference values payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceClientDeletedResponse : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceClientDeletedResponse() : base(RequestType.Preferences_client_deleted) { }
    }
}
