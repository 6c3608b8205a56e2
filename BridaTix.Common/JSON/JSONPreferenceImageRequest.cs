/*
 * Three preference requests, each fixing its RequestType in the constructor: Preferences_get_image
 * built on JSONEmptyRequest, Preferences_get_type with a JSONPreference body, and
 * Preferences_global_get_hash with a JSONGlobalPreferenceBase body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceImageRequest : JSONEmptyRequest
    {
        public JSONPreferenceImageRequest()
            : base(RequestType.Preferences_get_image)
        {
        }
    }

    public class JSONPreferenceTypeRequest : JSONRequest<JSONPreference>
    {
        public JSONPreferenceTypeRequest()
            : base(RequestType.Preferences_get_type)
        {
        }
    }

    public class JSONGlobalPreferenceGetHashRequest : JSONRequest<JSONGlobalPreferenceBase>
    {
        public JSONGlobalPreferenceGetHashRequest()
            : base(RequestType.Preferences_global_get_hash)
        {
        }
    }
}
