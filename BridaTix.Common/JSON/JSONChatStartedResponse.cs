/*
 * Declares the JSONRequest wrapper for a JSONRoomInfo payload, tagged RequestType.Msg_room_added.
 */
namespace BridaTix.Common.JSON
{
    public class JSONChatStartedResponse : JSONRequest<JSONRoomInfo>
    {
        public JSONChatStartedResponse()
            : base(RequestType.Msg_room_added)
        {

        }
    }
}
