/*
 * Declares the JSONRequest wrapper for a JSONCallPark payload, tagged RequestType.Vpbx_call_park.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallParkRequest : JSONRequest<JSONCallPark>
    {
        public JSONCallParkRequest()
            : base(RequestType.Vpbx_call_park)
        {
        }
    }
}
