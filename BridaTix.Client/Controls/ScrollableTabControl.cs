using System.Windows.Controls;

namespace ScrollableTabControl
{
    /// <summary>
    /// The tab control of the open chats.
    /// </summary>
    public class ScrollableTabControl : TabControl
    {
    }
}
