/*
 * Returns a string for a given resource key.
 */
namespace BridaTix.Common.Resources
{
    public interface IStringResourceProvider
    {
        string GetString(string resKey);
    }
}
