/*
 * Passes Vpbx_call_hangedup to the JSONRequest base, with a JSONCall payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONCallHangedUpResponse : JSONRequest<JSONCall>
	{
		public JSONCallHangedUpResponse() : base(RequestType.Vpbx_call_hangedup) { }
	}
}
