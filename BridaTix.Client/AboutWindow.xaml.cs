/*
 * Shows the about dialog: on load labelProduct reads "BridaTix " plus App.GetVersion(), OK closes
 * the dialog with a true DialogResult, and pressing the left button on the border drags the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BridaTix.Client
{
    public partial class AboutWindow : BridaTixWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			labelProduct.Content = "BridaTix " + App.GetVersion();            
		}

		void buttonOK_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
			this.Close();
		}

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

    }


}
