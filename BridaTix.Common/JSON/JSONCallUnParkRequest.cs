/*
 * Binds RequestType.Vpbx_call_unpark to a request carrying a JSONCallUnPark body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallUnParkRequest : JSONRequest<JSONCallUnPark>
    {
        public JSONCallUnParkRequest()
            : base(RequestType.Vpbx_call_unpark)
        {

        }
    }
}
