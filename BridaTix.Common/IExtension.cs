/*
 * A PBX extension: its PBX id, extension number and a read-only display text.
 */
namespace BridaTix.Common
{
    public interface IExtension
    {
        string PbxID { get; set; }
        string ExtNum { get; set; }
        string Text { get; }
    }
}
