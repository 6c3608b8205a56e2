/*
 * Routed event arguments that carry a single Initials string along with the standard routed event
 * data; the constructors only forward to the RoutedEventArgs base.
 */
using System.Windows;

namespace BridaTix.Client
{

    public class AddressBookBookmarkEventArgs : RoutedEventArgs
    {
        public AddressBookBookmarkEventArgs()
        {
        }

        public AddressBookBookmarkEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public AddressBookBookmarkEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public string Initials { get; set; }
    }
}
