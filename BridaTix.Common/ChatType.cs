/*
 * Distinguishes private chat rooms from conference rooms.
 */
namespace BridaTix.Common
{
    public enum ChatType
    {
        Private = 0,
        Conference = 1
    }
}
