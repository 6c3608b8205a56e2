/*
 * Callback signature for the ReceivedMessage event of IConnectionManager.
 */
namespace BridaTix.Common
{
    public delegate void ReceiveHandler(MessageReceivedEventArgs e);
}
