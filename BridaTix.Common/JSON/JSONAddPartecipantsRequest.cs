/*
 * Binds RequestType.Msg_add_partecipants to a request whose body is a JSONRoomInfo.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAddPartecipantsRequest : JSONRequest<JSONRoomInfo>
    {
        public JSONAddPartecipantsRequest()
            : base(RequestType.Msg_add_partecipants)
        {
        }
    }
}
