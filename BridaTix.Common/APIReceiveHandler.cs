/*
 * Callback signature for the ReceivedMessage event of IConnectionApiManager.
 */
namespace BridaTix.Common
{
    public delegate void APIReceiveHandler(APIMessageReceivedEventArgs e);
}
