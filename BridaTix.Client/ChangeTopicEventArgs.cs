/*
 * Routed event arguments that carry one chat room view model, in the Conference property, along
 * with the event.
 */
using BridaTix.Client.ViewModels;
using System.Windows;

namespace BridaTix.Client
{
    public class ChangeTopicEventArgs : RoutedEventArgs
    {
        public ChangeTopicEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public ChatRoomViewModel Conference { get; set; }
    }
}
