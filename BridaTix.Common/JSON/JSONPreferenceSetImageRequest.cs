/*
 * Two preference requests fixed in their constructors: Preferences_set_image with a
 * JSONContactImage body and Preferences_client_add_values with a JSONPreferenceValues body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceSetImageRequest : JSONRequest<JSONContactImage>
    {
        public JSONPreferenceSetImageRequest() : base(RequestType.Preferences_set_image) { }
    }

    public class JSONPreferenceClientAddValuesRequest : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceClientAddValuesRequest()
            : base(RequestType.Preferences_client_add_values)
        {
        }
    }
}
