using System.Windows;
using System.Windows.Controls;

namespace BridaTix.Client.UserControls
{
	/// <summary>
	/// Interaction logic for MessageView.xaml
	/// </summary>
	public partial class MessageView : UserControl
	{
		#region constructor

		public MessageView()
		{
			// Loads the empty markup; the view has no content or behaviour of its own.
			InitializeComponent();
		}
		#endregion
	}
}
