/*
 * Passes Msg_binary_ack to the JSONRequest base, with file data as payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONFileSentResponse : JSONRequest<JSONFileData>
	{
		public JSONFileSentResponse() : base(RequestType.Msg_binary_ack) { }
	}
}
