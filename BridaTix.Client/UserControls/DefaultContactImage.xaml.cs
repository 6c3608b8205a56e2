/*
 * Code-behind for a user control: releasing the left mouse button on the element wired to the
 * preview handler checks RbtSelection, so a click selects it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BridaTix.Client.UserControls
{
    public partial class DefaultContactImage : UserControl
    {
        public DefaultContactImage()
        {
            InitializeComponent();
        }

        private void UIElement_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RbtSelection.IsChecked = true;
        }
    }
}
