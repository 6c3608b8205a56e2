/*
 * Callback signature for the ErrorThrown events of both connection managers.
 */
namespace BridaTix.Common
{
    public delegate void ExceptionHandler(ExceptionEventArgs e);
}
