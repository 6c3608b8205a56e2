/*
 * Binds RequestType.Vpbx_call_unholded to a message carrying a JSONCall body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallUnholdedResponse : JSONRequest<JSONCall>
    {
        public JSONCallUnholdedResponse()
            : base(RequestType.Vpbx_call_unholded)
        {

        }
    }
}
