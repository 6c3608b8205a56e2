/*
 * Passes Vpbx_call_calls_status_list to the JSONRequest base, with a JSONCallsStatus payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONCallsStatusListResponse : JSONRequest<JSONCallsStatus>
	{
		public JSONCallsStatusListResponse() : base(RequestType.Vpbx_call_calls_status_list) { }
	}
}
