/*
 * Routed event data naming a chat room and the recipient entries added to it.
 */
using System.Collections.Generic;
using System.Windows;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client
{
    public class RecipientsAddedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Every constructor creates an empty list; callers fill it through the getter, because the
        /// list itself cannot be replaced.
        /// </summary>
        private List<string> _addedRecipients;

        public ChatViewModel Room { get; set; }

        public List<string> AddedRecipients
        {
            get
            {
                return _addedRecipients;
            }
        }

        public RecipientsAddedEventArgs()
            : base()
        {
            _addedRecipients = new List<string>();
        }

        public RecipientsAddedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
            _addedRecipients = new List<string>(); ;
        }

        public RecipientsAddedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            _addedRecipients = new List<string>(); ;
        }
    }
}
