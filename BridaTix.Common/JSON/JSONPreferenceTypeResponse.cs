/*
 * Message typed as Preferences_type whose payload is a JSONPreferenceValues.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceTypeResponse : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceTypeResponse() : base(RequestType.Preferences_type) { }
    }
}
