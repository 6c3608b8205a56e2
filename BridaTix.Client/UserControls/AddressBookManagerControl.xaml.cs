/*
 * A WPF control that shows an address-book list and leaves searching to its ancestors: it raises
 * two bubbling routed events and does no filtering itself. The search button raises a search event
 * carrying the search box text. An initials button clears the search box, takes its initials from
 * its own Name and raises a bookmark event with them. The host fills the list through DataSource
 * and can call SelectItem to select and scroll to an entry.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridaTix.Client.RoutedEvents;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client.UserControls
{
    public partial class AddressBookManagerControl : UserControl
    {
        /// <summary>
        /// Bubbling routing lets any ancestor element handle the search without holding a reference
        /// to this control.
        /// </summary>
        public static readonly RoutedEvent AddressBookSearchEvent =
                    EventManager.RegisterRoutedEvent("AddressBookSearch", RoutingStrategy.Bubble,
                    typeof(AddressBookSearchHandler), typeof(AddressBookManagerControl));

        public event AddressBookSearchHandler AddressBookSearch
        {
            add { AddHandler(AddressBookSearchEvent, value); }
            remove { RemoveHandler(AddressBookSearchEvent, value); }
        }

        public static readonly RoutedEvent AddressBookBookmarkEvent =
                    EventManager.RegisterRoutedEvent("AddressBookBookmark", RoutingStrategy.Bubble,
                    typeof(AddressBookBookmarkHandler), typeof(AddressBookManagerControl));

        public event AddressBookBookmarkHandler AddressBookBookmark
        {
            add { AddHandler(AddressBookBookmarkEvent, value); }
            remove { RemoveHandler(AddressBookBookmarkEvent, value); }
        }

        public AddressBookManagerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared state, read by RaiseBookmarkEvent when it builds the bookmark event args.
        /// </summary>
        public string SelectedInitials { get; set; }

        /// <summary>
        /// Passes straight through to the list's ItemsSource and keeps no collection of its own.
        /// </summary>
        public IEnumerable DataSource
        {
            set
            {
                PlvAddressBookEntries.ItemsSource = value;
            }

            get
            {
                return (PlvAddressBookEntries.ItemsSource);
            }
        }

        private void RaiseSearchEvent()
        {
            var newEventArgs = new AddressBookSearchEventArgs(AddressBookSearchEvent);
            newEventArgs.SearchText = TxtSearch.Text;
            RaiseEvent(newEventArgs);
        }

        private void RaiseBookmarkEvent()
        {
            var newEventArgs = new AddressBookBookmarkEventArgs(AddressBookBookmarkEvent);
            newEventArgs.Initials = SelectedInitials;
            RaiseEvent(newEventArgs);
        }

        public void SelectItem(IAddressBookItem bookmarkStart)
        {
            if (bookmarkStart != null)
            {
                PlvAddressBookEntries.SelectedItem = bookmarkStart;
                // Scrolls to the last entry first and calls UpdateLayout so that scroll takes
                // effect, then scrolls back to the selection, so the view reaches the selected
                // entry from below.
                PlvAddressBookEntries.ScrollIntoView(PlvAddressBookEntries.Items[PlvAddressBookEntries.Items.Count - 1]);
                PlvAddressBookEntries.UpdateLayout();
                // and back to the default
                PlvAddressBookEntries.ScrollIntoView(PlvAddressBookEntries.SelectedItem);
            }
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            RaiseSearchEvent();
        }

        private void AddressButton_Checked(object sender, RoutedEventArgs e)
        {
            TxtSearch.Text = "";
            var addressButton = sender as RadioButton;
            // Initials change only when the button is checked, but the bookmark event is raised
            // either way. A button named "AddressButtonAB" gives the initials "AB".
            if (addressButton.IsChecked.Value)
            {
                SelectedInitials = addressButton.Name.Replace("AddressButton", "");
            }
            RaiseBookmarkEvent();
        }

        private void AddressButton_Click(object sender, RoutedEventArgs e)
        {
            TxtSearch.Text = "";
            var addressButton = sender as Button;
            if (addressButton != null)
            {
                // Same name rule as the radio button, but the event is raised only when the sender
                // is a Button.
                SelectedInitials = addressButton.Name.Replace("AddressButton", "");
                RaiseBookmarkEvent();
            }
        }

        private void AddressButton_OnUnchecked(object sender, RoutedEventArgs e)
        {
            // Handlers receive empty initials after an uncheck.
            SelectedInitials = "";
            RaiseBookmarkEvent();
        }

        private void OnAddressBookItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void TxtSearch_OnTextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// GotFocus bubbles, so focus on any child inside this control also moves focus to the
        /// search box.
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            TxtSearch.Focus();
        }
    }
}
