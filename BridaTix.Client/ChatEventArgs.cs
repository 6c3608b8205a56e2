/*
 * Two event-argument types for the client: one pairs a caller and a callee as user view models for
 * an invitation, the other is a routed-event payload with chat room, recipient and conference.
 */
using BridaTix.Client.ViewModels;
using BridaTix.Common.ViewModels;
using System.Windows;

namespace BridaTix.Client
{
    public class InvitationEventArgs
    {
        /// <summary>
        /// Daten des eingehenden Anrufs
        /// </summary>
        private UserViewModel _contactInfo = new UserViewModel();
        /// <summary>
        /// Daten der angerufenen 
        /// </summary>
        private UserViewModel _ownerInfo = new UserViewModel();

        /// <summary>
        /// Both infos keep their field-initialized empty view models, so the getters never return
        /// null after this constructor.
        /// </summary>
        public InvitationEventArgs()
        {
        }

        public InvitationEventArgs(BridaTix.Common.IBridaTixUser owner, BridaTix.Common.IBridaTixUser contact)
        {
            // Wraps each user in a new view model, replacing the field defaults.
            _ownerInfo = new UserViewModel(owner);
            _contactInfo = new UserViewModel(contact);
        }


        public UserViewModel ContactInfo
        {
            get { return _contactInfo; }
        }

        public UserViewModel OwnerInfo
        {
            get { return _ownerInfo; }
        }

    }
    public class ChatEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// These three properties start null until the sender sets them.
        /// </summary>
        public ChatViewModel ChatRoom { get; set; }

        public UserViewModel Recipient { get; set; }

        public ConferenceViewModel Conference { get; set; }


        public ChatEventArgs()
            : base()
        {

        }

        public ChatEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {

        }

        /// <summary>
        /// Passes the event and its source on to the routed-event base.
        /// </summary>
        public ChatEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {

        }
    }
}
