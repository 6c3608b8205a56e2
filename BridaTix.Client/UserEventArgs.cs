/*
 * Routed event data that carries one user; the routed event is fixed at construction.
 */
using BridaTix.Common.ViewModels;
using System.Windows;

namespace BridaTix.Client
{
    public class UserEventArgs : RoutedEventArgs
    {
        public UserEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public UserViewModel User { get; set; }
    }
}
