/*
 * ConnectionManager reads Preferences_global_list frames into this class, with a
 * JSONGlobalPreference body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONGlobalPreferenceListResponse : JSONRequest<JSONGlobalPreference>
    {
        public JSONGlobalPreferenceListResponse()
            : base(RequestType.Preferences_global_list)
        {
        }
    }
}
