/*
 * Binds RequestType.Msg_conference_details_list to a message whose body is a JSONRoomInfo.
 */
namespace BridaTix.Common.JSON
{
    public class JSONConferenceDetailsResponse : JSONRequest<JSONRoomInfo>
    {
        public JSONConferenceDetailsResponse()
            : base(RequestType.Msg_conference_details_list)
        {
        }
    }
}
