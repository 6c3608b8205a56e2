/*
 * SendVpbxCallNewCallRequest sends this with the caller number, the called number and the call id.
 */
namespace BridaTix.Common.JSON
{
    public class JSONNewCallRequest : JSONRequest<JSONNewCall>
    {
        public JSONNewCallRequest()
            : base(RequestType.Vpbx_call_new_call)
        {
        }
    }
}
