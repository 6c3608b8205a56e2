/*
 * Message typed as Msg_conference_history_list whose payload is a JSONRoomInfo.
 */
namespace BridaTix.Common.JSON
{
    public class JSONConferenceMessagesHistoryResponse : JSONRequest<JSONRoomInfo>
    {
        public JSONConferenceMessagesHistoryResponse() : base(RequestType.Msg_conference_history_list) { }
    }
}
