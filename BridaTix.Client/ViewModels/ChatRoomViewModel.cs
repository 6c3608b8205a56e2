/*
 * Models one chat room, either a private chat or a conference, for data binding. It keeps the
 * recipients, a sorted list of chat items, attached files, the history period to load and an
 * unread counter. It raises property-change notifications so bound views refresh derived values
 * such as Header, IconFullPath and ChatStatus, and it re-raises a recipient's ChatStatus change.
 * AddMessage inserts one date divisor per calendar day before each message with text. A
 * placeholder put in by PrepareForMessageSend is removed when AddMessage receives one of the
 * user's own messages. All rooms share one static dictionary of history period labels.
 */
using System;
using System.Collections.Generic;

using BridaTix.Common.Enums;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;

using System.Collections.Specialized;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using System.Linq;

using BridaTix.Common;
using Newtonsoft.Json;

namespace BridaTix.Client.ViewModels
{
    public class ChatRoomViewModel : BaseModel
    {
        /// <summary>
        /// OlderMessageDate starts at DateTime.MaxValue so the first message passed to AddMessage
        /// always replaces it with its own SentDate.
        /// </summary>
        protected ChatRoomViewModel()
        {
            OlderMessageDate = DateTime.MaxValue;

            if ( IsConference )
                MessagesRetrievedDate = HistoryItems.OneMonthAgo;
            else
                MessagesRetrievedDate = HistoryItems.Today;
        }

        private ObservableSortedList<IChatItem> _messages;

        #region "Property's declare"

        private MTObservableCollection<UserViewModel> _recipients;
        private MTObservableCollection<FileMessageViewModel> _attachedFiles;
        #endregion

        private DelegateCommand<string> _addMessage;
        private DelegateCommand<MessageViewModel> _deleteMessage;
        private DelegateCommand<UserViewModel> _removeRecipient;

        /// <summary>
        /// Kept non-null: the InsertedText setter turns null into an empty string.
        /// </summary>
        private string _insertedText = "";
        private string _title = "";
        private DateTime _startDate;

        /// <summary>
        /// Calendar days, with the time part zero, that already have a ChatDateDivisor in Messages,
        /// so AddMessage adds at most one divisor per day.
        /// </summary>
        private List<DateTime> _divisorsDates = new List<DateTime>();

        /// <summary>
        /// Runs once, before the first use of the class, so SelectableHistory is filled before any
        /// room reads it.
        /// </summary>
        static ChatRoomViewModel()
        {
            _selectableHistory = new Dictionary<HistoryItems, string>();
            CreateSelectableHistory();
        }

        public string InsertedText
        {
            get { return _insertedText; }
            set
            {
                if ( string.IsNullOrEmpty( value ) )
                    value = string.Empty;

                _insertedText = value;
                NotifyPropertyChanged( "InsertedText" );
            }
        }

        /// <summary>
        /// Titolo di APP
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                // A null or empty title is ignored and the previous one is kept. For a conference
                // Header shows the title, so Header and IconFullPath are re-raised too.
                if ( !string.IsNullOrEmpty( value ) )
                {
                    _title = value;
                    NotifyPropertyChanged( "Title" );
                    if ( IsConference )
                    {
                        NotifyPropertyChanged( "Header" );
                        NotifyPropertyChanged( "IconFullPath" );
                    }
                }
            }
        }

        public string Header
        {
            // A conference shows its title and a private chat shows the first recipient's full
            // name; a missing recipient or a null name gives an empty string, never null.
            get
            {
                string header = "";
                if ( IsConference )
                    header = Title;
                else
                {
                    if ( FirstRecipient != null )
                        header = FirstRecipient.FullName;
                }

                if ( string.IsNullOrEmpty( header ) )
                    header = "";
                return header;
            }
        }

        private UserViewModel FirstRecipient
        {
            // Null when there are no recipients; reading Recipients here creates the collection if
            // needed.
            get
            {
                if ( Recipients.Count > 0 )
                    return Recipients[0];
                return null;
            }
        }

        public string IconFullPath
        {
            // Relative image paths: the group icon for a conference, the first recipient's icon
            // for a private chat, and the default male image when a private chat has no recipient
            // yet.
            get
            {
                string path;
                if ( IsConference )
                    path = "../Images/UsersDefaults/Group.png";
                else
                {
                    if ( FirstRecipient != null )
                        path = FirstRecipient.UserIconFullPath;
                    else
                        path = "../Images/UsersDefaults/Male.png";
                }
                return path;
            }
        }

        /// <summary>
        /// The JsonIgnore attribute applies to ChatStatus below, so Json.NET leaves it out when
        /// serializing the room.
        /// </summary>
        [JsonIgnore]

        /// <summary>
        /// Chat status of the first recipient
        /// </summary>
        public UserChatStatus ChatStatus
        {
            get
            {
                // NotApplicable for a conference or for a private chat without recipients;
                // otherwise the first recipient's status. The value is re-raised when any
                // recipient reports a ChatStatus change.
                if ( IsConference )
                    return UserChatStatus.NotApplicable;
                else
                {
                    if ( FirstRecipient != null )
                        return FirstRecipient.ChatStatus;
                    else
                        return UserChatStatus.NotApplicable;
                }
            }
        }

        /// <summary>
        /// Sets a value indicating whether this instance is conference.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is conference; otherwise, <c>false</c>.
        /// </value>
        public bool IsConference { get; protected set; }

        /// <summary>
        /// Sets a value indicating whether this instance is private chat.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is private chat; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrivateChat
        {
            get { return !IsConference; }
        }

        /// <summary>
        /// Gets or sets the room ID.
        /// </summary>
        /// <value>
        /// The room ID.
        /// </value>
        public string RoomID { get; protected set; }
        
        /// <summary>
        /// Gets or sets the started on.
        /// </summary>
        /// <value>
        /// The started on.
        /// </value>
        public DateTime StartedOn
        {
            // Only subclasses can read the start date. Setting it re-raises DateDescription, which
            // is derived from it through RefPeriod.
            protected get { return _startDate; }
            set 
            {
                _startDate = value; 
                NotifyPropertyChanged( "StartedOn" );
                NotifyPropertyChanged( "DateDescription" );
            }
        }

        /// <summary>
        /// Gets or sets the message retrieved date.
        /// </summary>
        /// <value>
        /// The message retrieved date.
        /// </value>
        public HistoryItems MessagesRetrievedDate { get; set; }

        /// <summary>
        /// Gets or sets the selected message retrieved date.
        /// </summary>
        /// <value>
        /// The selected message retrieved date.
        /// </value>
        public KeyValuePair<HistoryItems, string>? SelectedMessageRetrievedDate
        {
            get
            {
                // Linear lookup of the pair whose key equals MessagesRetrievedDate; returns null
                // when that value is not in SelectableHistory.
                foreach ( KeyValuePair<HistoryItems, string> pair in _selectableHistory )
                {
                    if ( pair.Key == MessagesRetrievedDate )
                        return pair;
                }

                return null;
            }
            set
            {
                // A null selection is ignored. Neither branch raises a change notification.
                if ( value.HasValue )
                    MessagesRetrievedDate = value.Value.Key;
            }
        }
        
        /// <summary>
        /// Gets the ref period.
        /// </summary>
        /// <value>
        /// The ref period.
        /// </value>
        public HistoryItems RefPeriod
        {
            // A start after today also lands on OneWeekAgo, since adding seven days still reaches
            // today or later. An unset start, DateTime.MinValue, falls through to FromBeginning.
            get
            {
                // The checks run from the narrowest range to the widest, so the first match wins.
                // With today as day 0: started 1 day ago gives Yesterday, 7 days ago gives
                // OneWeekAgo, 8 to 30 days ago gives OneMonthAgo, and 31 or more gives FromBeginning.
                if ( StartedOn.Date == DateTime.Today )
                    return HistoryItems.Today;
                else if ( StartedOn.AddDays( 1 ).Date == DateTime.Today )
                    return HistoryItems.Yesterday;
                else if ( StartedOn.AddDays( 7 ).Date >= DateTime.Today )
                    return HistoryItems.OneWeekAgo;
                else if ( StartedOn.AddDays( 30 ).Date >= DateTime.Today )
                    return HistoryItems.OneMonthAgo;
                else
                    return HistoryItems.FromBeginning;
            }

        }

        /// <summary>
        /// Gets the description of the date.
        /// </summary>
        /// <value>
        /// The date description.
        /// </value>
        public string DateDescription
        {
            get
            {
                // The text comes from DateUtility.GetDateGroup applied to the current RefPeriod,
                // so it follows StartedOn.
                return DateUtility.GetDateGroup(RefPeriod);
            }
        }

        public IBridaTixUser Sender { get; set; }
        public int Index { get; set; }

        public int FirstRetrievedMessageID { get; set; }

        private int _unReadMessages = 0;
        public int UnReadMessages
        {
            get { return _unReadMessages; }
            set{
                // Both names are raised because HasUnReadMessages is derived from the count; zero
                // or a negative count reads as no unread messages.
                _unReadMessages = value;
                NotifyPropertyChanged("UnReadMessages");
                NotifyPropertyChanged("HasUnReadMessages");
            }
        }
        public bool HasUnReadMessages 
        { 
            get { return UnReadMessages > 0; }
        }

        /// <summary>
        /// Data del messaggio più vecchio
        /// </summary>
        public DateTime OlderMessageDate { get; set; }

        /// <summary>
        /// Only values assigned through OldestMessageTime are normalised to 16 characters; this
        /// initial value is returned as written.
        /// </summary>
        string _oldestMessageTime = "2000010100";

        /// <summary>
        /// Data del ultimo messaggio dell'ultimo gruppo caricato
        /// </summary>
        public string OldestMessageTime {
            get { return _oldestMessageTime; }
            set
            {
                // The value is forced to exactly 16 characters: "12345" is padded with eleven '0'
                // to "1234500000000000", and a longer string is cut to its first 16. A null value
                // throws when its Length is read.
                _oldestMessageTime = value;
                if ( _oldestMessageTime.Length < 16 )
                    _oldestMessageTime = _oldestMessageTime.PadRight( 16, '0' );
                if ( _oldestMessageTime.Length > 16 )
                    _oldestMessageTime = _oldestMessageTime.Substring( 0, 16 );
            }
        }


        public MTObservableCollection<UserViewModel> Recipients
        {
            get
            {
                // Created on first read with ContentCollectionChanged attached, so users added
                // later get their PropertyChanged hooked.
                if ( _recipients == null )
                {
                    _recipients = new MTObservableCollection<UserViewModel>();
                    _recipients.CollectionChanged += new NotifyCollectionChangedEventHandler( ContentCollectionChanged );
                }

                return _recipients;
            }
            set
            {
                // Null is ignored. The handler is attached to the new collection, so only users
                // added to it afterwards are hooked; users already in it are not.
                if ( value != null )
                {
                    _recipients = value;
                    _recipients.CollectionChanged += new NotifyCollectionChangedEventHandler( ContentCollectionChanged );
                    NotifyPropertyChanged( "Recipients" );
                }
            }
        }

        public MTObservableCollection<FileMessageViewModel> AttachedFiles
        {
            get
            {
                // Created on first read; unlike Recipients, its collection changes are not
                // watched.
                if ( _attachedFiles == null )
                    _attachedFiles = new MTObservableCollection<FileMessageViewModel>();

                return _attachedFiles;
            }
            set
            {
                if ( value != null )
                {
                    _attachedFiles = value;
                    NotifyPropertyChanged( "AttachedFiles" );
                }
            }
        }

        private void ContentCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            // Removed users are unhooked and added users are hooked, so only current recipients
            // feed EntityViewModelPropertyChanged. Other actions, such as Replace or Reset, change
            // no subscription.
            if ( e.Action == NotifyCollectionChangedAction.Remove )
            {
                foreach ( UserViewModel oldEntity in e.OldItems )
                    oldEntity.PropertyChanged -= new PropertyChangedEventHandler( EntityViewModelPropertyChanged );
            }
            else if ( e.Action == NotifyCollectionChangedAction.Add )
            {
                foreach ( UserViewModel newEntity in e.NewItems )
                    newEntity.PropertyChanged += new PropertyChangedEventHandler( EntityViewModelPropertyChanged );
            }
        }

        public void EntityViewModelPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Only ChatStatus is forwarded, and for any recipient, not just the first; the room's
            // ChatStatus getter then re-reads the first recipient.
            if ( e.PropertyName == "ChatStatus" )
                NotifyPropertyChanged( "ChatStatus" );
        }

        public ObservableSortedList<IChatItem> Messages
        {
            get
            {
                // Created on first read; the setter ignores null, so the property never returns
                // null.
                if ( _messages == null )
                    _messages = new ObservableSortedList<IChatItem>();

                return _messages;
            }
            set
            {
                if ( value != null )
                {
                    _messages = value;
                    NotifyPropertyChanged( "Messages" );
                }
            }
        }

        /// <summary>
        /// Static and shared by every room; filled once by the static constructor.
        /// </summary>
        private static Dictionary<HistoryItems, string> _selectableHistory;
        public static Dictionary<HistoryItems, string> SelectableHistory
        {
            get { return _selectableHistory; }
        }

        /// <summary>
        /// Deletes the specified message from the chat.
        /// </summary>
        public DelegateCommand<MessageViewModel> DeleteMessageCommand
        {
            get
            {
                // Each command is created once per room on first read, and its can-execute check
                // always returns true.
                if ( _deleteMessage == null )
                    _deleteMessage = new DelegateCommand<MessageViewModel>( ExecuteDeleteMessage, ( arg ) => { return true; } );
                return _deleteMessage;
            }
        }


        /// <summary>
        /// Add the specified item to the chat.
        /// </summary>
        public DelegateCommand<string> AddMessageCommand
        {
            get
            {
                if ( _addMessage == null )
                    _addMessage = new DelegateCommand<string>( ExecuteAddMessage, ( arg ) => { return true; } );

                return _addMessage;
            }
        }

        public DelegateCommand<UserViewModel> RemoveRecipient
        {
            get
            {
                if ( _removeRecipient == null )
                    _removeRecipient = new DelegateCommand<UserViewModel>( ExecuteRemoveRecipient, ( arg ) => { return true; } );

                return _removeRecipient;
            }
        }

        /// <summary>
        /// A single placeholder per room, shown in Messages while a send is pending.
        /// </summary>
        FakeMessageViewModel _sendingMessages = new FakeMessageViewModel();
        public FakeMessageViewModel SendingMessages
        {
            get { return _sendingMessages; }
        }

        private static void CreateSelectableHistory()
        {
            // Maps every HistoryItems value offered for selection to its display label;
            // SelectedMessageRetrievedDate searches these keys.
            _selectableHistory = new Dictionary<HistoryItems, string>();
            _selectableHistory.Add( HistoryItems.Today, "Oggi" );
            _selectableHistory.Add( HistoryItems.Yesterday, "Ieri" );
            _selectableHistory.Add( HistoryItems.OneWeekAgo, "7 giorni fa" );
            _selectableHistory.Add( HistoryItems.OneMonthAgo, "1 mese fa" );
            _selectableHistory.Add( HistoryItems.FromBeginning, "Dall'inizio" );
        }

        public void PrepareForMessageSend()
        {
            // The Contains check keeps at most one placeholder in the list however often this is
            // called. ChatRoom is set so the placeholder refers back to this room.
            if (!Messages.Contains(SendingMessages))
            {
                SendingMessages.ChatRoom = this;
                Messages.Add(SendingMessages);
                NotifyPropertyChanged("Messages");
            }
        }

        public void MessageReceived(  )
        {
            // Does nothing when no placeholder is in the list. AddMessage calls this when the
            // user's own message arrives.
            if (Messages.Contains(SendingMessages))
            {
                Messages.Remove(SendingMessages);
            }
        }

        public void AddMessage( MessageViewModel message )
        {
            // A message with null or empty text is dropped entirely: no divisor, no
            // OlderMessageDate change and no notification.
            if ( !( string.IsNullOrEmpty( message.Text ) ) )
            {
                if ( message.SentDate < OlderMessageDate )
                    OlderMessageDate = message.SentDate;

                // The divisor is keyed by the message's date at midnight. Two messages sent on the
                // same day produce one divisor, and the first message of another day adds a second
                // divisor.
                if ( !_divisorsDates.Contains( message.SentDate.Date ) )
                {
                    // Add a new divisors date 
                    ChatDateDivisor divisor = new ChatDateDivisor();
                    divisor.SentDate = message.SentDate.Date;

                    Messages.Add(divisor);
                    _divisorsDates.Add( message.SentDate.Date );
                }

                string currentSenderCTI = message.SenderCTI;
                // I get Recipient index
                int index = Recipients.IndexOf( Recipients.FirstOrDefault( X => X.CTIUserID == currentSenderCTI ) );

                // Aggiungo uno per tenere conto di me stesso
                message.UserIndex = index + 1;

                message.ChatRoom = this;

                Messages.Add(message);

                // The user's own message has arrived, so the sending placeholder is taken out of
                // the list.
                if (message.IsMine )
                    MessageReceived();
                
                NotifyPropertyChanged( "Messages" );
            }
        }

        public void AddRecipient(UserViewModel user)
        {
            // Adding to Recipients fires ContentCollectionChanged, which hooks the user's
            // PropertyChanged for ChatStatus forwarding.
            Recipients.Add(user);
            // Header, IconFullPath and ChatStatus of a private chat follow the first recipient.
            NotifyPropertyChanged("Header");
            NotifyPropertyChanged("IconFullPath");
            NotifyPropertyChanged("ChatStatus");
        }

        private void ExecuteAddMessage( string message )
        {
        }

        /// <summary>
        /// Deletes the specified message.
        /// </summary>
        /// <param name="obj">The message.</param>
        private void ExecuteDeleteMessage( MessageViewModel obj )
        {
            // Null and messages that are not in the list are ignored.
            if ( obj != null )
            {
                if (Messages.Contains(obj))
                    Messages.Remove( obj );
            }
        }

        private void ExecuteRemoveRecipient( UserViewModel obj )
        {
            // Removing fires ContentCollectionChanged, which unhooks the user's PropertyChanged.
            if ( Recipients.Contains( obj ) )
                Recipients.Remove( obj );
        }

        public void AddAttachment( FileMessageViewModel fileMessage )
        {
            // Attachments without FileInfo are ignored; accepted ones are appended and
            // AttachedFiles is re-raised.
            if ((fileMessage.FileInfo != null))
            {
                 AttachedFiles.Add(fileMessage);

                NotifyPropertyChanged("AttachedFiles");
            }
        }
    }
}
