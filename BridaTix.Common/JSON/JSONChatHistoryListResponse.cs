/*
 * Socket message listing chat history, with a room-info body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONChatHistoryListResponse : JSONRequest<JSONRoomInfo>
    {
        public JSONChatHistoryListResponse()
            : base(RequestType.Msg_chat_history_list)
        {
        }
    }
}
