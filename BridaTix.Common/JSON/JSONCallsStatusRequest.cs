/*
 * Socket request for call status, carrying a JSONCallsStatus body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallsStatusRequest : JSONRequest<JSONCallsStatus>
    {
        public JSONCallsStatusRequest()
            : base(RequestType.Vpbx_call_calls_status_request)
        {
        }
    }
}
