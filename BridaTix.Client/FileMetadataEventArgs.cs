/*
 * Bundles a JSON message, its session ID, room ID and file data into one IMessageEventArgs object.
 */
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;

namespace BridaTix.Client
{
    public class FileMetadataEventArgs : IMessageEventArgs
    {
        public JSONMessage SentMessage { get; set; }
        public string SessionID { get; set; }
        public FileData SentFile { get; set; }
        public string RoomID { get; set; }
    }
}
