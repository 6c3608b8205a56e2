/*
 * Binds RequestType.Keepalive_ping to a request carrying a JSONPingData body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPingRequest : JSONRequest<JSONPingData>
    {
        public JSONPingRequest()
            : base(RequestType.Keepalive_ping)
        {
        }
    }
}
