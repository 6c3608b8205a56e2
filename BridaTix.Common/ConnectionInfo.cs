/*
 * Declares a class with no fields, properties or methods.
 */
namespace BridaTix.Common
{
    public class ConnectionInfo
    {
    }
}
