/*
 * Carries the address book's search text along with a routed WPF event.
 */
using System.Windows;

namespace BridaTix.Client
{
    public class AddressBookSearchEventArgs : RoutedEventArgs
    {
        public AddressBookSearchEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public string SearchText { get; set; }
    }
}
