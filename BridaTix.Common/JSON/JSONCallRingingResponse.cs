/*
 * Socket message for a ringing call, carrying the call as its body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallRingingResponse : JSONRequest<JSONCall>
    {
        public JSONCallRingingResponse()
            : base(RequestType.Vpbx_call_ringing)
        {
        }
    }
}
