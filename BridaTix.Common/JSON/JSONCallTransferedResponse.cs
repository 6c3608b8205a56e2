/*
 * Message typed as Vpbx_call_transfered whose payload is a JSONCall.
 */
namespace BridaTix.Common.JSON
{
    public class JSONCallTransferedResponse : JSONRequest<JSONCall>
    {
        public JSONCallTransferedResponse() : base(RequestType.Vpbx_call_transfered) { }
    }
}
