/*
 * Carries a call-list search filter (number, call type and an optional date range) on top of the
 * data WPF routed events pass along.
 */
using System;
using System.Windows;

namespace BridaTix.Client
{
    public class CallListSearchEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The call list builds it with this constructor and sets no filter, so every property
        /// stays null.
        /// </summary>
        public CallListSearchEventArgs()
        {
        }

        public CallListSearchEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        public CallListSearchEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public string Number { get; set; }

        public string CallType { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
