/*
 * Callback signature taking a ReceivedJSONEventArgs for received JSON.
 */
namespace BridaTix.Common
{
    public delegate void ReceivedJSONEventHandler(ReceivedJSONEventArgs e);
}
