/*
 * SendPreferenceCTIDeleteRequest sends this with only the preference key in its body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceCTIDeleteRequest : JSONRequest<JSONPreference>
    {
        public JSONPreferenceCTIDeleteRequest()
            : base(RequestType.Preferences_cti_delete)
        {
        }
    }
}
