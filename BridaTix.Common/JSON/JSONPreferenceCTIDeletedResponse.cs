/*
 * Preferences_cti_deleted frames are read into this class, whose body is a JSONPreferenceValues.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPreferenceCTIDeletedResponse : JSONRequest<JSONPreferenceValues>
    {
        public JSONPreferenceCTIDeletedResponse()
            : base(RequestType.Preferences_cti_deleted)
        {
        }
    }
}
