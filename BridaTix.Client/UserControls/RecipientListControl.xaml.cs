/*
 * Wraps an inner list of recipients and gives access to its items, its selection as a
 * UserViewModel and a RecipientSelected event. A new item source, set either through the CLR
 * property or the ItemSource dependency property, makes the first entry the selected one.
 * Context-menu clicks and SetFocus select a recipient and raise the event. The offset of the
 * scroll viewer sv sets whether the two step buttons are shown.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using BridaTix.Common.ViewModels;

namespace BridaTix.Client.UserControls
{
	/// <summary>
	/// Interaction logic for RecipientListControl.xaml
	/// </summary>
	public partial class RecipientListControl : UserControl
	{
		#region public members

		public IEnumerable ItemSource
		{
			get { return list.ItemsSource; }
			set
			{
				list.ItemsSource = value;
				// Selecting index 0 puts the first recipient in focus after every new source.
				list.SelectedIndex = 0;
			}
		}

		public ItemCollection Items
		{
			get 
			{ return list.Items; }
		}


		#region public members

		public UserViewModel SelectedItem
		{
			get
			{
				// Yields null when nothing is selected or the selection is not a UserViewModel.
				return list.SelectedItem as UserViewModel;
			}
		}

		public delegate void RecipientSelectedHandler(RecipientEventArgs e);

		public event RecipientSelectedHandler RecipientSelected;

		public static readonly DependencyProperty ItemSourceProperty =
		DependencyProperty.Register("ItemSource", typeof(IEnumerable),
		typeof(RecipientListControl),
		new FrameworkPropertyMetadata(ItemSourceChangedCallback));


		#endregion
		#endregion

		#region constructors

		public RecipientListControl()
		{
			InitializeComponent();
		}

		public void AddResource(object key, object value)
		{
			this.Resources.Add(key, value);
		}
		#endregion

		#region  public methods

		public void SetFocus(UserViewModel item)
		{
			list.SelectedItem = item;
			// The selection changes even with no subscriber; the event is raised only when one
			// exists.
			if (RecipientSelected != null)
			{
				var e = new RecipientEventArgs();
				e.Recipient = item;
				RecipientSelected(e);
			}
		}

		#endregion
		#region private eventhandler

		private static void ItemSourceChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var obj = d as RecipientListControl;
			if (obj != null)
			{
				// Going through the CLR setter also resets the selection to the first item.
				var val = (IEnumerable)e.NewValue;
				obj.ItemSource = val;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		private void MenuItem_Click(object sender, RoutedEventArgs e)
		{
			// The clicked menu item's DataContext is taken as the recipient; any other data
			// context is ignored.
			var selectedItem = ((MenuItem)e.OriginalSource).DataContext as UserViewModel;
			if (selectedItem != null)
				{
					SetFocus(selectedItem);
				}
			
		}
		private void sv_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// At offset 0 the left button hides, and at ScrollableHeight the right one hides, so
			// content that fits hides both.
			if (e.VerticalOffset == 0)
			{
				btnScrollLeft.Visibility = Visibility.Hidden;
			}
			else
			{
				btnScrollLeft.Visibility = Visibility.Visible;
			}
			if (e.VerticalOffset == sv.ScrollableHeight)
			{
				btnScrollRight.Visibility = Visibility.Hidden;
			}
			else
			{
				btnScrollRight.Visibility = Visibility.Visible;
			}
		}
		#endregion

		private void btnScrollLeft_Click(object sender, RoutedEventArgs e)
		{
			// Each click moves the vertical offset by one unit.
			sv.ScrollToVerticalOffset(sv.VerticalOffset - 1);
		}

		private void btnScrollRight_Click(object sender, RoutedEventArgs e)
		{
			sv.ScrollToVerticalOffset(sv.VerticalOffset + 1);
		}

		private void LstRecipientConference_Drop(object sender, DragEventArgs e)
		{
		}


	}
}
