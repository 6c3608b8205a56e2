/*
 * SendPreferenceClientRemoveValuesRequest sends this: it fills the key and the value list and
 * leaves Value null.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceClientRemoveValuesRequest : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceClientRemoveValuesRequest()
            : base(RequestType.Preferences_client_remove_values)
        {
        }
    }
}
