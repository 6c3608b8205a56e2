using System.Windows.Controls;

namespace BridaTix.Notifier.UserControls
{
    /// <summary>
    /// Balão mostrado enquanto a rede está indisponível; MessageNotifier fills TxtMessage and
    /// closes it when the network returns.
    /// </summary>
    public partial class DisconnectedBalloon : UserControl
    {
        public DisconnectedBalloon()
        {
            InitializeComponent();
        }
    }
}
