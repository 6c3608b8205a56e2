/*
 * Code-behind for a call detail view that only loads its markup and exposes a ShowTwinning flag
 * that defaults to false.
 */
using System.Windows;
using System.Windows.Controls;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for CallDetail.xaml
    /// </summary>
    public partial class CallDetail : UserControl
    {
        public bool ShowTwinning { get; set; } = false;

        public CallDetail()
        {
            InitializeComponent();
        }
    }
}
