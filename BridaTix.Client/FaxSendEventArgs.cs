/*
 * Routed event arguments that bundle the inputs for one fax send: sender address, destination
 * number, message text, attached file names and an anonymity flag, all unset after construction.
 */
using System.Windows;

namespace BridaTix.Client
{

    public class FaxSendEventArgs : RoutedEventArgs
    {
        public FaxSendEventArgs()
        {
        }

        public FaxSendEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        public FaxSendEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public string FromAddress { get; set; }

        public string ToNumber { get; set; }

        public string Message { get; set; }

        public string[] FileNames { get; set; }

        public bool IsAnonymous { get; set; }
    }
}
