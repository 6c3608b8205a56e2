/*
 * ConnectionManager reads Preferences_cti_removed_values frames into this class, which has a
 * JSONPreferenceValues body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceCTIRemovedValuesResponse : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceCTIRemovedValuesResponse()
            : base(RequestType.Preferences_cti_removed_values)
        {
        }
    }
}
