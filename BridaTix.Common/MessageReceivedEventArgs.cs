/*
 * Event data for a received message: its command type, sender and content.
 */
using BridaTix.Common.JSON;

namespace BridaTix.Common
{
    public class MessageReceivedEventArgs
    {
        public RequestType Command { get; set; }
        public string Sender { get; set; }
        public IJSONRequest Content { get; set; }
    }
}
