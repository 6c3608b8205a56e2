/*
 * Delivery states of a chat message, numbered 1, 2 and 3.
 */
namespace BridaTix.Common
{
    public enum MessageStatus
    {
        Pending = 1,
        Delivered,
        Delivered2,
    }
}
