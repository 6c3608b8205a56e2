/*
 * Routed-event payload naming the clicked chat file message and the action asked for it; the
 * window hands both to Core.DownloadFile.
 */
using BridaTix.Client.ViewModels;
using System.Windows;

namespace BridaTix.Client
{
    public class FileClickedEventArgs : RoutedEventArgs
    {
        public FileClickedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public FileMessageViewModel FileMessage { get; set; }

        public FileActionType ActionType { get; set; }
    }
}
