/*
 * SendPreferenceValuesRequest sends this with only the preference key set in its body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceValuesRequest : JSONRequest<JSONPreference>
    {
        public JSONPreferenceValuesRequest()
            : base(RequestType.Preferences_get_values)
        {
        }
    }
}
