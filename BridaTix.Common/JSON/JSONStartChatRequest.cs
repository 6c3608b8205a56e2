/*
 * Binds RequestType.Msg_room_add to a request whose body is a List of JSONRecipient.
 */
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    public class JSONStartChatRequest : JSONRequest<List<JSONRecipient>>
    {
        public JSONStartChatRequest()
            : base(RequestType.Msg_room_add)
        {
        }
    }
}
