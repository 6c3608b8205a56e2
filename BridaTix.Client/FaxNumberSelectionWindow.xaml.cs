/*
 * Dialog for picking a fax number: SetData fills the combo box from view models and preselects the
 * first, then Return or OK confirms. Confirming stores the chosen number in
 * Core.PreferredFaxNumber and closes with DialogResult true, or false when nothing is selected.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client
{
    public partial class FaxNumberSelectionWindow
    {
        public FaxNumberSelectionWindow()
        {
            InitializeComponent();
        }


        private void ManageSelectionConfirmed()
        {
            var s = (FaxNumbersViewModel) CmbUserName.SelectedItem;

            var faxNumber = s != null ? s.Number : null;

            if (s != null)
            {
                Core.PreferredFaxNumber = faxNumber;
                DialogResult = true;
            }
            else
            {
                // With no selection the preferred number is left unchanged.
                DialogResult = false;
            }
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Window_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown sees Return before the focused control does, so Enter confirms from
            // anywhere in the window.
            if (e.Key == Key.Return)
            {
                ManageSelectionConfirmed();
            }
        }

        private void BtnOK_click(object sender, RoutedEventArgs e)
        {
            ManageSelectionConfirmed();
        }

        public void SetData(List<FaxNumbersViewModel> availableFaxNumbers)
        {

            CmbUserName.DisplayMemberPath = "Number";
            CmbUserName.SelectedValuePath = "Number";
            CmbUserName.ItemsSource = availableFaxNumbers;

            // Needs a non-empty list; the first number starts selected, so Return confirms it at
            // once.
            CmbUserName.SelectedItem = availableFaxNumbers[0];
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }
    }
}
