using System.Windows.Controls;

namespace BridaTix.Client.Controls
{
    /// <summary>
    /// Holds a list row's details strip, whose height the row sets.
    /// </summary>
    public class SizerControl : ContentControl
    {
    }
}
