/*
 * ConnectionManager reads Preferences_global_value frames into this class, with a
 * JSONGlobalPreferenceValue body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONGlobalPreferenceValueResponse : JSONRequest<JSONGlobalPreferenceValue>
    {
        public JSONGlobalPreferenceValueResponse()
            : base(RequestType.Preferences_global_value)
        {
        }
    }
}
