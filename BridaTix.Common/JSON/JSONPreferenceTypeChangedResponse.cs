/*
 * Uses the same JSONPreferenceChange payload as the type-change request, but is tagged
 * RequestType.Preferences_type_changed.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceTypeChangedResponse : JSONRequest<JSONPreferenceChange>
    {
        public JSONPreferenceTypeChangedResponse()
            : base(RequestType.Preferences_type_changed)
        {

        }
    }
}
