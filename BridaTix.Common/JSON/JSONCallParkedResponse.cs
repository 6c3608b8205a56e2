/*
 * Declares the JSONRequest wrapper for a JSONCall payload, tagged RequestType.Vpbx_call_parked.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallParkedResponse : JSONRequest<JSONCall>
    {
        public JSONCallParkedResponse()
            : base(RequestType.Vpbx_call_parked)
        {
        }
    }
}
