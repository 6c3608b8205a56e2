using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BridaTix.Notifier.UserControls
{
    public delegate void NotificationClosedHandler(EventArgs e);

    /// <summary>
    /// Balão da bandeja com as chamadas perdidas e mensagens não lidas (bound to a
    /// NotificationInfo) and a panel for an incoming call, a new message or a downloaded attachment.
    /// </summary>
    public partial class MixedNotification : UserControl
    {
        public event NotificationClosedHandler NotificationClosed;

        public event EventHandler ApplicationFocusRequested;

        public MixedNotification()
        {
            InitializeComponent();
        }

        public void ShowCall()
        {
            CallPanel.Visibility = Visibility.Visible;
        }

        public void ShowMessage()
        {
            // The text may have been cut after the DataContext was set, so read it again.
            TxtMessage.GetBindingExpression(TextBlock.TextProperty)?.UpdateTarget();
            MessagePanel.Visibility = Visibility.Visible;
        }

        public void ShowAttachmentDownloaded()
        {
            AttachmentPanel.Visibility = Visibility.Visible;
        }

        public void HideCall(int totalMissedCalls)
        {
            CallPanel.Visibility = Visibility.Collapsed;
            TxtMissedCalls.Visibility = (totalMissedCalls > 0) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            CallPanel.Visibility = Visibility.Collapsed;
            MessagePanel.Visibility = Visibility.Collapsed;
            AttachmentPanel.Visibility = Visibility.Collapsed;

            if (NotificationClosed != null)
            {
                NotificationClosed(EventArgs.Empty);
            }
        }

        private void Balloon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ApplicationFocusRequested != null)
            {
                ApplicationFocusRequested(this, EventArgs.Empty);
            }
        }
    }
}
