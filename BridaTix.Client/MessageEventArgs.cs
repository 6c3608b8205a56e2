using BridaTix.Common.JSON;

namespace BridaTix.Client
{
    /// <summary>
    /// A chat text message received, as raised by the core's MessageReceived.
    /// </summary>
    public class MessageEventArgs : IMessageEventArgs
    {
        public JSONMessage SentMessage { get; set; }
        public string SessionID { get; set; }
    }
}
