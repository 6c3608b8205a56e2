/*
 * Declares the JSONRequest wrapper for a JSONPreferenceValues payload, tagged
 * RequestType.Preferences_client_added_values.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceClientAddedValuesResponse : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceClientAddedValuesResponse()
            : base(RequestType.Preferences_client_added_values)
        {
        }
    }
}
