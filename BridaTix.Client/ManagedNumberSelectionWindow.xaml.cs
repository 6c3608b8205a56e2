/*
 * Lets the user pick one managed number from the list passed to SetData, with its first entry
 * preselected. Pressing OK or Return anywhere in the window stores the choice in
 * Core.PreferredManagedNumber and closes with a true DialogResult. With no selection it closes
 * with false instead. Without a SetData call the combo box is empty, so confirming always closes
 * with false.
 */
namespace BridaTix.Client
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for ManagedNumberSelectionWindow.xaml
    /// </summary>
    public partial class ManagedNumberSelectionWindow : BridaTixWindow
    {
        public ManagedNumberSelectionWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting DialogResult needs the window to be shown with ShowDialog; on a non-modal window
        /// the assignment throws InvalidOperationException.
        /// </summary>
        private void ManageSelectionConfirmed()
        {
            string selectedManagedNumber = (string)CmbUserName.SelectedItem;
            if (selectedManagedNumber != null)
            {
                Core.PreferredManagedNumber = selectedManagedNumber;
                DialogResult = true;    
            }
            else
            {
                DialogResult = false;
            }
            Close();
        }

		void Window_Loaded(object sender, RoutedEventArgs e)
		{

		}

        private void Window_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Preview key events tunnel from the window first, so Return confirms even while the
            // combo box has focus.
            if (e.Key == Key.Return)
            {
                ManageSelectionConfirmed();
            }
        }

		private void BtnOK_click(object sender, RoutedEventArgs e)
        {
			ManageSelectionConfirmed();            
		}

        /// <summary>
        /// The list must be non-empty, because availableNumbers[0] throws for an empty list.
        /// </summary>
        public void SetData(List<string> availableNumbers)
        {
            this.CmbUserName.ItemsSource = availableNumbers;
            this.CmbUserName.SelectedItem = availableNumbers[0];
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

    }
}
