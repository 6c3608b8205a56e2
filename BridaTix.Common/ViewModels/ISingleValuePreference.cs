/*
 * A preference holding one string value on top of the shared fields.
 */
namespace BridaTix.Common.ViewModels
{
    public interface ISingleValuePreference : IPreference
    {
        string Value { get; set; }
    }
}
