/*
 * SendFileDataRequest sends this with the file metadata, the message id and the base64 contents.
 */
namespace BridaTix.Common.JSON
{
    public class JSONSendFileDataRequest : JSONRequest<JSONFileData>
    {
        public JSONSendFileDataRequest()
            : base(RequestType.Async_msg_binary_send)
        {
        }
    }
}
