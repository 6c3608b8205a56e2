/*
 * Holds a user's chat status for display. Callers use an int, but the ChatStatus dependency
 * property stores a UserChatStatus.
 */
using System.Windows;
using System.Windows.Controls;
using BridaTix.Common;

namespace BridaTix.Client.UserControls
{
    public partial class LedChatStatus : UserControl
    {
        public LedChatStatus()
        {
            InitializeComponent();
        }

        public int ChatStatus
        {
            get
            {
                return (int) GetValue(ChatStatusProperty);
            }
            set
            {
                // The cast makes the stored value match the registered property type.
                SetValue(ChatStatusProperty, (UserChatStatus) value);
            }
        }

        public static readonly DependencyProperty ChatStatusProperty =
            DependencyProperty.Register("ChatStatus", typeof (UserChatStatus), typeof (LedChatStatus));
    }
}
