/*
 * Declares the routed-event argument types that carry chat and call data with WPF routed events: a
 * chat history request, a sent or received message, a change of the user's chat status, and a call
 * event. Each class derives from RoutedEventArgs and offers three constructors that forward to the
 * base, so a raiser can pass the routed event and source up front or set them later. The data
 * properties are plain settable values that the raiser fills in and listeners read; nothing is
 * checked or derived here.
 */
using System.Windows;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.ViewModels;
using BridaTix.Client.UserControls;

namespace BridaTix.Client
{
    /*
     * Class : RoomHistoryEventArgs
     * Creation date: 30/06/2016
     * Gestiscono il personalizzato per la gestione degli eventi double-click di gestione
     * delle chat.
     */
    public class RoomHistoryEventArgs : RoutedEventArgs
    {
        #region Properties

        /// <summary>
        /// Identifies the room whose history is asked for; any string, including null, is accepted.
        /// </summary>
        public string RoomID
        {
            get;
            set;
        }

        /// <summary>
        /// The history range to load, as a HistoryItems value chosen by the raiser.
        /// </summary>
        public HistoryItems Period
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as text with no parsing here, so its format is whatever the raiser writes and the
        /// listener expects.
        /// </summary>
        public string OldestMessageTime
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// With this overload RoutedEvent stays unset, and it must be assigned before RaiseEvent,
        /// which throws when the args carry no routed event.
        /// </summary>
        public RoomHistoryEventArgs() : base() { }
        public RoomHistoryEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
        /// <summary>
        /// A source given here becomes Source; without one, WPF sets Source to the element that
        /// raises the event.
        /// </summary>
        public RoomHistoryEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        #endregion
    }

    /*
     * Class : MessageExchangeEventArgs
     * Creation date: 30/06/2016
     * Gestiscono il personalizzato per la gestione degli eventi di invio e ricezione messaggi
     * per le chat.
     */
    public class MessageExchangeEventArgs : RoutedEventArgs
    {
        #region Properties

        /// <summary>
        /// Carries both a RoomID string and the Room view model, so a listener can work from
        /// either; neither is required to be set.
        /// </summary>
        public string SenderToken
        {
            get;
            set;
        }

        public string RoomID
        {
            get;
            set;
        }

        public ChatRoomViewModel Room
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        public MessageExchangeEventArgs() : base() { }
        public MessageExchangeEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
        public MessageExchangeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        #endregion
    }
    
    /// <summary>
    /// Carries only the new UserChatStatus for the user whose chat status changed.
    /// </summary>
    public class ChatStatusChangedEventArgs : RoutedEventArgs
    {
        #region Properties

        public UserChatStatus ChatStatus
        {
            get;
            set;
        }
        #endregion

        #region Constructor

        public ChatStatusChangedEventArgs() : base() { }
        public ChatStatusChangedEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
        public ChatStatusChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        #endregion
    }

    /*
     * Class : CallEventArgs
     * Creation date: 16/08/2016
     * Contiene tutte le informazioni necessarie per identificare la chiamata a cui 
     * fa riferimento l'evento
     */
    public class CallEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// These initializers give listeners empty strings and false rather than null by default; a
        /// raiser can still assign null to the string properties.
        /// </summary>
        private string _externalNumber = "";
        private string _transferType = "";
        private bool _activeCtrl = false;
        private bool _isNewMissedCall = false;
        /// <summary>
        /// With no initializer this starts at the default value of CallingMode.
        /// </summary>
        private CallingMode _callingMode;

        #region Properties

        /// <summary>
        /// Call and Recipient start null and are set only if the raiser fills them in.
        /// </summary>
        public CallViewModel Call
        {
            get;
            set;
        }

        public UserViewModel Recipient
        {
            get;
            set;
        }

        public CallingMode CallingMode {
            get
            {
                return _callingMode;
            }
            set
            {
                _callingMode = value;
            }
        }

        public string ExternalNumber
        {
            get
            {
                return _externalNumber;
            }
            set
            {
                _externalNumber = value;
            }
        }

        public string TransferType
        {
            get
            {
                return _transferType;
            }
            set
            {
                _transferType = value;
            }
        }

        public bool ActiveCtrl
        {
            get
            {
                return _activeCtrl;
            }
            set
            {
                _activeCtrl = value;
            }
        }

        public bool IsNewMissedCall
        {
            get
            {
                return _isNewMissedCall;
            }
            set
            {
                _isNewMissedCall = value;
            }
        }
        #endregion

        #region Constructor

        public CallEventArgs() : base() { }
        public CallEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
        public CallEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }

        #endregion
    }
}
