/*
 * Fields shared by all preferences: read-only key, type, client and CTI enable flags, single-value
 * flag and status.
 */
namespace BridaTix.Common.ViewModels
{
    public interface IPreference
    {
        string Key { get; }

        string Type { get; set; }

        bool ClientEnabled { get; set; }

        bool CTIEnabled { get; set; }

        bool IsSingleValue { get; set; }

        string Status { get; set; }
    }
}
