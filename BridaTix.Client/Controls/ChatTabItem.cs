/*
 * A TabItem subclass whose static constructor makes WPF look up a default style keyed to
 * ChatTabItem rather than the plain TabItem style.
 */
using System.Windows;
using System.Windows.Controls;

namespace BridaTix.Client.Controls
{
    public class ChatTabItem : TabItem
    {
        static ChatTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChatTabItem), new FrameworkPropertyMetadata(typeof(ChatTabItem)));
        }
    }
}
