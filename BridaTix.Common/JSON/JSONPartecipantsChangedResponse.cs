/*
 * Passes Msg_partecipants_changed to the JSONRequest base, with room info as payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONPartecipantsChangedResponse : JSONRequest<JSONRoomInfo>
	{
		public JSONPartecipantsChangedResponse() : base(RequestType.Msg_partecipants_changed) { }
	}
}
