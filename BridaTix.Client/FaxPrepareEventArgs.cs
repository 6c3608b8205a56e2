/*
 * Routed event arguments that carry a FaxViewModel in FaxInfo; each constructor forwards to the
 * matching RoutedEventArgs base constructor and leaves FaxInfo null until it is set.
 */
using System.Windows;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client
{

    public class FaxPrepareEventArgs : RoutedEventArgs
    {
        public FaxPrepareEventArgs()
        {
        }

        public FaxPrepareEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        public FaxPrepareEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public FaxViewModel FaxInfo { get; set; }
    }
}
