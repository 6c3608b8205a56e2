/*
 * Declares a request with no payload, derived from JSONEmptyRequest and tagged
 * RequestType.Msg_rooms_get_pending.
 */
namespace BridaTix.Common.JSON
{
    public class JSONRoomsWithPendingRequest : JSONEmptyRequest
    {
        public JSONRoomsWithPendingRequest()
            : base(RequestType.Msg_rooms_get_pending)
        {

        }
    }
}
