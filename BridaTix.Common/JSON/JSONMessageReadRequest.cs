/*
 * Binds RequestType.Msg_ack to a request carrying a JSONMessage body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONMessageReadRequest : JSONRequest<JSONMessage>
    {
        public JSONMessageReadRequest()
            : base(RequestType.Msg_ack)
        {
        }
    }
}
