/*
 * Declares the JSONRequest wrapper for a JSONGlobalPreference payload, tagged
 * RequestType.Preferences_global_hash.
 */
namespace BridaTix.Common.JSON
{
    public class JSONGlobalPreferenceHashResponse : JSONRequest<JSONGlobalPreference>
    {
        public JSONGlobalPreferenceHashResponse()
            : base(RequestType.Preferences_global_hash)
        {

        }
    }
}
