using System.Windows.Controls;

namespace BridaTix.Client.Controls
{
    /// <summary>
    /// The address book's search box.
    /// </summary>
    public class SearchTextBox : TextBox
    {
    }
}
