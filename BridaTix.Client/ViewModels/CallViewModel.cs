/*
 * Holds the state of one phone call for the UI and works out the texts shown for it. The
 * constructor takes the call type from the call ID. Property setters then raise change notices for
 * the values derived from them: CallMessage depends on Status and CallType, and Header and
 * FullHeader depend on Recipient. Once AssignTimer has been given a DispatcherTimer, each tick
 * adds one second to the duration while the status is Ongoing. Setting Status to Down stamps
 * ClosedOn once.
 */
using System;
using BridaTix.Common.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Enums;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// View model for one call. It tracks the status, the direction, parking and a duration that a
    /// one-second timer advances.
    /// </summary>
    public class CallViewModel : BaseModel
    {
        private CallType _callType;
        private string _callID;
        private string _macAddress;
        private string _myChannel;
        private string _remoteChannel;
        private string _callerID;
        private string _calledID;
        
        private string _directionFrom;
        private string _directionTo;

        private string _extensionFrom;
        private string _extensionTo;

        private string _idPbx;
        private string _extNum;

        private string _parkExtension;
        private string _parkingAccountCode;

        private UserViewModel _recipient;
        /// <summary>
        /// Starts at zero and changes only in dispatcherTimer_Tick, so it is the count of ticks
        /// seen while Ongoing, not wall-clock time since StartDate.
        /// </summary>
        private TimeSpan _callDuration = new TimeSpan( 0, 0, 0 );
        private DateTime _startDate;
        private DateTime _closedOn = DateTime.MaxValue;

        private CallStatus _status;

        private System.Windows.Threading.DispatcherTimer _timer;

        private bool _parkingReminder;

        /// <summary>
        /// For any ID other than the empty string, the ID must be non-null and split into at least
        /// two non-empty pieces, or the Split call or pieces[1] throws. An empty ID leaves CallID
        /// null and CallType at its default.
        /// </summary>
        public CallViewModel(string callID)
        {
            // Empty pieces are dropped, so "a--b" splits into "a" and "b". The second piece is
            // parsed as the CallType.
            if (callID != string.Empty)
            {
                CallID = callID;

                string[] pieces = callID.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                // Writing the field directly raises no change notice, which is fine because no
                // view can be bound yet during construction.
                _callType = (CallType) StringEnum.Parse(typeof(CallType), pieces[1]);
            }
        }

        /// <summary>
        /// Raised again by the Recipient and Status setters, since this property has no backing
        /// field of its own.
        /// </summary>
        public string FullHeader
        {
            get
            {
                // Recipient must be set before this or Header is read.
                return Recipient.FullName;
            }
        }

        /// <summary>
        /// Falls back to PhoneNumber whenever ExtNum is null or empty, so an internal recipient
        /// with a blank extension still shows a number.
        /// </summary>
        public string Header
        {
            get
            {
                // The extension number is preferred. The phone number is used only when there is
                // no extension.
                if ( !string.IsNullOrEmpty( Recipient.ExtNum ) )
                    return Recipient.ExtNum;
                else
                    return Recipient.PhoneNumber;
            }

        }

        public UserViewModel Recipient
        {
            get { return _recipient; }
            set
            {
                _recipient = value;
                // Every property computed from Recipient is re-announced here, so bound views
                // refresh without needing their own handlers.
                NotifyPropertyChanged( "Recipient" );
                NotifyPropertyChanged( "FullHeader" );
                NotifyPropertyChanged("Header");
                NotifyPropertyChanged( "CallMessage" );
            }
        }

        /// <summary>
        /// Plain storage with no notification, and it plays no part in Duration, which only counts
        /// timer ticks.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public string CallID
        {
            get { return _callID; }
            // Setting CallID later does not re-parse CallType, because only the constructor does
            // that.
            set
            {
                _callID = value;
            }
        }

        public string MacAddress
        {
            get { return _macAddress; }
            set
            {
                _macAddress = value;
            }
        }

        public string MyChannel
        {
            get { return _myChannel; }
            set { _myChannel = value; }
        }

        public string ParkExtension
        {
            get { return _parkExtension; }
            // Raises no notice, so it should be set before Status becomes Parked, or the parked
            // CallMessage keeps its old extension text.
            set { _parkExtension = value; }
        }

        public string CallerID
        {
            get { return _callerID; }
            set
            {
                _callerID = value;
            }
        }

        public string CalledID
        {
            get { return _calledID; }
            set
            {
                _calledID = value;
            }
        }

        public string DirectionFrom
        {
            get { return _directionFrom; }
            set { _directionFrom = value; }
        }

        public string DirectionTo
        {
            get { return _directionTo; }
            set { _directionTo = value; }
        }

        public string ExtensionFrom
        {
            get { return _extensionFrom; }
            set { _extensionFrom = value; }
        }

        public string ExtensionTo
        {
            get { return _extensionTo; }
            set { _extensionTo = value; }
        }

        public string ParkingAccountCode
        {
            get { return _parkingAccountCode; }
            set { _parkingAccountCode = value; }
        }

        public bool ParkingReminder
        {
            get { return _parkingReminder; }
            set 
            { 
                _parkingReminder = value;
                NotifyPropertyChanged("ParkingReminder");
            }
        }

        public string RemoteChannel
        {
            get { return _remoteChannel; }
            set { _remoteChannel = value; }
        }

        public string IdPbx
        {
            get { return _idPbx; }
            set { _idPbx = value; }
        }

        public string ExtNum
        {
            get { return _extNum; }
            set { _extNum = value; }
        }

        public CallType CallType
        {
            get { return _callType; }
            // Both IsInternal and CallMessage switch on CallType, so they are re-announced
            // alongside it.
            set 
            { 
                _callType = value;
                NotifyPropertyChanged("CallType" );
                NotifyPropertyChanged( "IsInternal" );
                NotifyPropertyChanged( "CallMessage" );
            }
        }

        public string Duration
        {
            // "mm" is only the minutes component (0 to 59), so hours are dropped here. For
            // 1:02:05, Duration shows "02:05" and DurationLong shows "01:02:05".
            get { return _callDuration.ToString( @"mm\:ss" ); }
        }
        
        public string DurationLong
        {
            // "hh" is the hours component (0 to 23), so whole days are dropped. A 25-hour call
            // shows "01:00:00".
            get { return _callDuration.ToString( @"hh\:mm\:ss" ); }
        }

        public string CallMessage
        {
            // The labels are Italian UI text. The result depends on Status and, only for Ringing,
            // on CallType. A status with no case returns an empty string.
            get
            {
                switch ( Status )
                {
                    case CallStatus.Ringing:
                        // A ringing call is labelled by direction. Outgoing and internal calls are
                        // "being dialled", and every other type counts as incoming.
                        switch ( CallType )
                    {
                        case CallType.Outcoming:
                        case CallType.Internal:
                            return "COMPOSIZIONE IN CORSO";
                        default:
                            // Chiamata incoming
                            return "CHIAMATA IN ARRIVO";
                    }

                    case CallStatus.Ongoing:
                        return "CHIAMATA IN CORSO";
                    
                    case CallStatus.Transferred:
                        return "TRASFERITO";

                    case CallStatus.Dialing:
                        return "CHIAMATA IN USCITA";

                    case CallStatus.Hold:
                        return "CHIAMATA IN ATTESA";

                    case CallStatus.Down:
                        return "CHIAMATA TERMINATA";
                        
                    case CallStatus.Started:
                        return "INIZIO CHIAMATA";
                        
                    case CallStatus.Parked:
                        // ParkExtension is inserted as it stands, so a null extension gives
                        // "CHIAMATA PARCHEGGIATA (  )".
                        return "CHIAMATA PARCHEGGIATA ( " + ParkExtension + " )";
                    default:
                        return "";
                }
            }
        }

        public CallStatus Status
        {
            get { return _status; }
            set 
            { 
                _status = value;
                NotifyPropertyChanged( "Status" );
                NotifyPropertyChanged( "FullHeader" );
                NotifyPropertyChanged( "CallMessage" );
                // Duration and DurationLong are re-announced on each status change, so a call that
                // has stopped ticking still shows its last value.
                NotifyPropertyChanged( "Duration" );
                NotifyPropertyChanged( "DurationLong" );
                // ClosedOn is set only on the first transition to Down. DateTime.MaxValue marks a
                // call that has not ended yet.
                if (_status == CallStatus.Down && ClosedOn == DateTime.MaxValue)
                    ClosedOn = DateTime.Now;
            }
        }

        /// <summary>
        /// Independent of CallType. Setting one never changes the other.
        /// </summary>
        public CallType Type
        {
            get;
            set;
        }

        public CallRole Role
        {
            get;
            set;
        }

        /// <summary>
        /// The setter is public, so assigning any value other than DateTime.MaxValue before the
        /// call goes Down stops the Status setter from stamping the close time.
        /// </summary>
        public DateTime ClosedOn
        {
            get { return _closedOn; }
            set 
            {
                _closedOn = value; 
                NotifyPropertyChanged( "ClosedOn" );
            }
        }

        public HomeViewModel CallSettings
        {
            get;set;
        }

        /// <summary>
        /// InternalIncoming counts as internal here, yet in CallMessage a ringing InternalIncoming
        /// call falls to the default branch and shows the incoming label.
        /// </summary>
        public bool IsInternal
        {
            get
            {
                switch ( CallType )
                {
                    case CallType.InternalIncoming:
                    case CallType.Internal:
                        return true;

                    default:
                        return false;
                }
            }
        }

        public void AssignTimer(System.Windows.Threading.DispatcherTimer timer)
        {
            // Only the first timer is taken. Later calls are ignored, so the duration never ticks
            // twice per second.
            if (_timer == null)
            {
                _timer = timer;

                // The interval is forced to one second whatever the caller set, because each tick
                // adds exactly one second to the duration.
                _timer.Interval = TimeSpan.FromSeconds(1);
                // The handler is attached only inside the null check, so a timer is subscribed at
                // most once per call.
                _timer.Tick += new EventHandler( dispatcherTimer_Tick );
                _timer.Start();
            }
        }

        private void dispatcherTimer_Tick( object sender, EventArgs e )
        {
            // Duration grows only while the call is Ongoing, so held, parked and ringing time is not
            // counted.
            switch ( Status )
            {
                case BridaTix.Common.Enums.CallStatus.Ongoing:
                    // With 65 ticks while Ongoing, the duration is 00:01:05, so Duration shows
                    // "01:05" and DurationLong shows "00:01:05".
                    _callDuration = _callDuration.Add( TimeSpan.FromSeconds( 1 ) );
                    // Both strings come from the same TimeSpan, so both notices are raised
                    // together on each counted tick.
                    NotifyPropertyChanged( "Duration" );
                    NotifyPropertyChanged( "DurationLong" );
                    break;
            }
        }

    }
}
