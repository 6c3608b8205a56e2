/*
 * Wraps a list of JSONRoomInfo under RequestType.Msg_rooms_pending_list.
 */
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    public class JSONRoomsWithPendingResponse : JSONRequest<List<JSONRoomInfo>>
    {
        public JSONRoomsWithPendingResponse()
            : base(RequestType.Msg_rooms_pending_list)
        {

        }
    }
}
