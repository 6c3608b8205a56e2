/*
 * Keepalive_pong frames are read into this class, which has a JSONPingData body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONPongResponse : JSONRequest<JSONPingData>
    {
        public JSONPongResponse()
            : base(RequestType.Keepalive_pong)
        {
        }
    }
}
