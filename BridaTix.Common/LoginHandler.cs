/*
 * Callback signature for the LoggedOn event of IConnectionManager.
 */
namespace BridaTix.Common
{
    public delegate void LoginHandler(LoginEventArgs e);
}
