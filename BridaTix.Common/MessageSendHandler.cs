/*
 * Callback signature taking a MessageExchangeEventArgs for message exchange.
 */
namespace BridaTix.Common
{
    public delegate void MessageSendHandler(MessageExchangeEventArgs e);
}
