/*
 * Lists past calls and lets the user delete the selected one from the core's local store or
 * refresh the list. Both actions ask the host to reload through OnCallListRefreshRequested with
 * empty search arguments. The host must set core before a delete is confirmed.
 */
using BridaTix.Client.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for CallList.xaml
    /// </summary>
    public partial class CallList : UserControl
    {
        public delegate void OnCallListRefreshRequestedHandler(object sender, CallListSearchEventArgs e);
        public event OnCallListRefreshRequestedHandler OnCallListRefreshRequested;

        /// <summary>
        /// The core whose local store the delete goes to; set by the window that hosts the list.
        /// </summary>
        public BridaTix.Core.CoreManager core;
     
        public CallList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when nothing is selected or the item is not a CallListItem, in which case delete
        /// does nothing.
        /// </summary>
        private CallListItem SelectedCall => DataListBox.SelectedItem as CallListItem;

        private void Btn_Delete_Click(object sender, RoutedEventArgs e)
        {
            var theCall = this.SelectedCall;
            if (theCall != null)
            {
                MessageBoxResult result = MessageBox.Show("Do you want to clear selected call?", "Caption", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.OK)
                {
                    core.LocalStore.DeleteCallById(theCall.ID);
                    // The displayed list is not changed here; it only reloads if a subscriber
                    // handles the refresh request.
                    OnCallListRefreshRequested?.Invoke(this, new CallListSearchEventArgs());
                }
            }
        }

        private void Btn_Refresh_Click(object sender, RoutedEventArgs e)
        {
            OnCallListRefreshRequested?.Invoke(this, new CallListSearchEventArgs());

        }
    }
}
