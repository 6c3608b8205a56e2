/*
 * Message typed as Msg_send whose payload is a JSONFileMetadata.
 */
namespace BridaTix.Common.JSON
{
    public class JSONSendFileMetadataRequest : JSONRequest<JSONFileMetadata>
    {
        public JSONSendFileMetadataRequest() : base(RequestType.Msg_send) { }
    }
}
