/*
 * SendMessageRequest sends this with the room id and the message text.
 */
namespace BridaTix.Common.JSON
{
    public class JSONSendMessageRequest : JSONRequest<JSONMessage>
    {
        public JSONSendMessageRequest()
            : base(RequestType.Msg_send)
        {
        }
    }
}
