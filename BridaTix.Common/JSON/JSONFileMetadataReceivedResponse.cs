/*
 * Wraps a JSONFileMetadata payload under RequestType.Msg_forward, the same type
 * JSONMessageReceivedResponse uses; only the payload type differs.
 */
namespace BridaTix.Common.JSON
{
    public class JSONFileMetadataReceivedResponse : JSONRequest<JSONFileMetadata>
    {
        public JSONFileMetadataReceivedResponse()
            : base(RequestType.Msg_forward)
        {

        }
    }
}
