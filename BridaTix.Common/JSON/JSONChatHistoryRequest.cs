/*
 * Chat history request whose body is a JSONTemporalData.
 */
namespace BridaTix.Common.JSON
{
    public class JSONChatHistoryRequest : JSONRequest<JSONTemporalData>
    {
        public JSONChatHistoryRequest()
            : base(RequestType.Msg_chat_get_history)
        {
        }
    }
}
