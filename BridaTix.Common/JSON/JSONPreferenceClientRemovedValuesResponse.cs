/*
 * ConnectionManager reads Preferences_client_removed_values frames into this class, which has a
 * JSONPreferenceValues body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceClientRemovedValuesResponse : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceClientRemovedValuesResponse()
            : base(RequestType.Preferences_client_removed_values)
        {
        }
    }
}
