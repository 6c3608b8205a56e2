/*
 * Passes Msg_conference_get_details to the JSONRequest base, with room info as payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONConferenceDetailsRequest : JSONRequest<JSONRoomInfo>
	{
		public JSONConferenceDetailsRequest() : base(RequestType.Msg_conference_get_details) { }
	}
}
