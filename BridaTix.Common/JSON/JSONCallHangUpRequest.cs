/*
 * Declares the JSONRequest wrapper for a JSONCallHangUp payload, tagged
 * RequestType.Vpbx_call_hangup.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallHangUpRequest : JSONRequest<JSONCallHangUp>
    {
        public JSONCallHangUpRequest()
            : base(RequestType.Vpbx_call_hangup)
        {
        }
    }
}
