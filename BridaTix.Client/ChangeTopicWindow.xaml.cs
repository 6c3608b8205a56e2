/*
 * Dialog that asks for a new topic: the caller fills Message and Topic, the user edits the text
 * box, and OK reports true only when the trimmed text is non-empty, leaving that trimmed value in
 * Topic.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace BridaTix.Client
{
	/// <summary>
	/// Interaction logic for ChangeTopicWindow.xaml
	/// </summary>
	public partial class ChangeTopicWindow : BridaTixWindow
	{
		public ChangeTopicWindow()
		{
			this.InitializeComponent();
		}

		public string Message
		{
			set
			{
				this.LblMessage.Text = value;
			}

			get
			{
				return this.LblMessage.Text;
			}
		}

		public string Topic
		{
			set
			{
				this.TxtNewTopic.Text = value;
			}

			get
			{
				return this.TxtNewTopic.Text;
			}
		}

		private void Window_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			this.TxtNewTopic.Focus();
		}

		private void BtnOK_click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			// Whitespace-only input trims to empty, so OK then returns false instead of accepting
			// a blank topic.
			System.String TxtNewTopicOrig = this.TxtNewTopic.Text.Trim();
			if (!System.String.IsNullOrEmpty(TxtNewTopicOrig))
			{
				this.TxtNewTopic.Text = TxtNewTopicOrig;
				this.DialogResult = true;
			}
			else
			{
				this.DialogResult = false;
			}

			this.Close();
		}

		private void BtnCancel_click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		/// <summary>
		/// A left-button press on the border lets the user drag the window.
		/// </summary>
		private void Border_MouseDown(System.Object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == MouseButton.Left)
			{
				this.DragMove();
			}
		}
	}
}
