/*
 * Wraps a JSONMessage payload under RequestType.Msg_forward, which it shares with
 * JSONFileMetadataReceivedResponse.
 */
namespace BridaTix.Common.JSON
{
    public class JSONMessageReceivedResponse : JSONRequest<JSONMessage>
    {
        public JSONMessageReceivedResponse()
            : base(RequestType.Msg_forward)
        {

        }
    }
}
