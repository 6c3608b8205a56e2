/*
 * Dialog that lets the user pick one extension from a list the caller supplies, then sends the
 * choice to the core. The caller must call SetData before showing it; that binds the combo and
 * preselects the first entry. Pressing Enter or clicking OK runs the same confirmation. That sends
 * the selection request with the all-clients flag and closes with DialogResult true, or closes
 * with false when no extension is selected.
 */
using BridaTix.Client.Resources;
using BridaTix.Common.JSON;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace BridaTix.Client
{
    /// <summary>
    /// Interaction logic for ExtensionSelectionWindow.xaml
    /// </summary>
    public partial class ExtensionSelectionWindow : BridaTixWindow
    {
        public ExtensionSelectionWindow()
        {
            InitializeComponent();
        }
        private void ManageSelectionConfirmed()
        {
            var currentExtension = CmbUserName.SelectedItem as JSONExtension;
            string idPbx = currentExtension?.PbxID;
            string extNum = currentExtension?.ExtNum;
            
            // A checkbox in the indeterminate (null) state counts as unchecked, just like false.
            bool selectForAllClients = false;
            if (ChkForAllClients.IsChecked.HasValue)
            {
                if (ChkForAllClients.IsChecked.Value)
                {
                    selectForAllClients = true;
                }
            }
            // PbxID and ExtNum are read above with null-conditional access, so they are only sent
            // when an extension is actually selected.
            if (currentExtension != null)
            {
                Core.SendExtensionSelectionRequest(idPbx, extNum, selectForAllClients);
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
            Close();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Window_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ManageSelectionConfirmed();
            
        }

        private void BtnOK_click(object sender, RoutedEventArgs e)
        {
            ManageSelectionConfirmed();
        }

        public void SetData(List<JSONExtension> availableExtensions)
        {

            CmbUserName.DisplayMemberPath =  "Text";
            CmbUserName.SelectedValuePath = "Value";
            CmbUserName.ItemsSource = availableExtensions;
            // Preselects the first entry, so the list must hold at least one extension; an empty
            // list throws ArgumentOutOfRangeException here.
            CmbUserName.SelectedItem = availableExtensions[0];



        }
        /// <summary>
        /// Lets the user drag the window around with the left mouse button on the border.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)

                this.DragMove();
        }
    }
}
