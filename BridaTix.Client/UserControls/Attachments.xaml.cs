using System.Windows;
using System.Windows.Controls;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for Attachments.xaml
    /// </summary>
    public partial class Attachments : UserControl
    {
        /// <summary>
        /// The code-behind holds no logic. The file list is listViewFiles, declared in XAML.
        /// </summary>
        public Attachments()
        {
            InitializeComponent();
        }

    }
}
