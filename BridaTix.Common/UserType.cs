/*
 * Whether a user is internal (0) or external (1).
 */
namespace BridaTix.Common
{
    public enum UserType
    {
        Internal = 0,
        External = 1
    }
}
