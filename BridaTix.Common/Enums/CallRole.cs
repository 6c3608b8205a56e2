/*
 * Which side of a call a party is on: Caller or Called.
 */
namespace BridaTix.Common.Enums
{
    public enum CallRole
    {
        Caller,
        Called
    }
}
