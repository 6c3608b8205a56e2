/*
 * Callback signature for the LoginFailed event of IConnectionManager.
 */
namespace BridaTix.Common
{
    public delegate void LoginFailedHandler(LoginFailedEventArgs e);
}
