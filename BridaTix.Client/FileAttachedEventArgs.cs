/*
 * Routed-event arguments that carry a room ID and an attached file name. The constructors only
 * forward to the matching RoutedEventArgs base constructors.
 */
namespace BridaTix.Client
{
    using System.Windows;

    public class FileAttachedEventArgs : RoutedEventArgs
    {
        public string RoomID { get; set; }
        public string AttachedFileName { get; set; }

        public FileAttachedEventArgs()
        {
        }

        public FileAttachedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        public FileAttachedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
    }
}
