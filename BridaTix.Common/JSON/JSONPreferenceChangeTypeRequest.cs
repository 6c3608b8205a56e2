/*
 * Declares the JSONRequest wrapper for a JSONPreferenceChange payload, tagged
 * RequestType.Preferences_type_change.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceChangeTypeRequest : JSONRequest<JSONPreferenceChange>
    {
        public JSONPreferenceChangeTypeRequest()
            : base(RequestType.Preferences_type_change)
        {

        }
    }
}
