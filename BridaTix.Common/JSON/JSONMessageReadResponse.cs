/*
 * Passes Msg_ack to the JSONRequest base, with a JSONMessage payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONMessageReadResponse : JSONRequest<JSONMessage>
	{
		public JSONMessageReadResponse() : base(RequestType.Msg_ack) { }
	}
}
