/*
 * Passes Msg_conference_added to the JSONRequest base, with room info as payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONConferenceStartedResponse : JSONRequest<JSONRoomInfo>
	{
		public JSONConferenceStartedResponse() : base(RequestType.Msg_conference_added) { }
	}
}
