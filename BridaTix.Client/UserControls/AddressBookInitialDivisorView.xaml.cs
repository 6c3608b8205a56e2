/*
 * Code-behind for a user control whose content comes entirely from its XAML, loaded by
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for AddressBookInitialDivisorView.xaml
    /// </summary>
    public partial class AddressBookInitialDivisorView : UserControl
    {
        public AddressBookInitialDivisorView()
        {
            InitializeComponent();
        }
    }
}
