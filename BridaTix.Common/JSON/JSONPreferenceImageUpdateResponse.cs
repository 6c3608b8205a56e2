/*
 * Preferences_image_update frames are read into this class, whose body is a JSONContactImage.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceImageUpdateResponse : JSONRequest<JSONContactImage>
    {
        public JSONPreferenceImageUpdateResponse()
            : base(RequestType.Preferences_image_update)
        {
        }
    }
}
