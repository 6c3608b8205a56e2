/*
 * Passes Vpbx_call_transfer to the JSONRequest base, with a JSONCall payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONCallTransferRequest : JSONRequest<JSONCall>
	{
		public JSONCallTransferRequest() : base(RequestType.Vpbx_call_transfer) { }
	}
}
