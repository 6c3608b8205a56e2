/*
 * Wraps one call history entry for display. The constructor copies fields from an IHistoryCall,
 * Number picks the other party from the call type, and CallDateView formats the date. Only IsNew
 * raises a change notification; the other properties are plain.
 */
using System;
using BridaTix.Common.Models;

namespace BridaTix.Common.ViewModels
{
    public class CallHistoryItemViewModel : BaseModel
    {
        #region Constructors

        /// <summary>
        /// Duration is copied into CallDuration. IsInternal, RecipientName and Notes are not set
        /// here and keep their defaults.
        /// </summary>
        public CallHistoryItemViewModel(IHistoryCall historyCall)
        {          
            CalledID = historyCall.CalledID;
            CallerID = historyCall.CallerID;
            CallDate = historyCall.CallDate;
            CallType = historyCall.CallType;
            CallDuration = historyCall.Duration;
            IsForwarded = historyCall.IsForwarded;
            IsBusy = historyCall.IsBusy;
            CdrID = historyCall.CdrID;
        }

        public CallHistoryItemViewModel()
        {
        }

        #endregion //Constructors

        #region Properties

        public int CdrID { get; set; }

        public bool IsBusy { get; set; }

        public bool IsInternal { get; set; }

        public bool IsForwarded { get; set; }

        public string CallDuration { get; set; }

        public DateTime CallDate { get; set; }

        public string CallerID { get; set; }

        public string CalledID { get; set; }

        public string RecipientName { get; set; }

        public string Notes { get; set; }

        public string Number
        {
            get { 
                // For "missed", "busy" and "in" the other party is the caller; for "out" it is the
                // called number. For example, an out call from 100 to 200 gives 200.
                switch (CallType)
            {
                case "missed":
                case "busy":
                case "in":
                    return CallerID;
                case "out":
                    return CalledID;
            }

            // Any other CallType, including null, falls back to CallerID, or to CalledID when
            // CallerID is null or empty.
            return string.IsNullOrEmpty(CallerID) ? CalledID : CallerID;}
        }

        public bool _isNew;

        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                _isNew = value;
                NotifyPropertyChanged("IsNew");
            }
        }

        public string CallDateView
        {
           // Shows day, month, two-digit year and 24-hour time with seconds.
           get { return DateUtility.DateFormatDateTime(CallDate, "dd/MM/yy HH:mm:ss"); }
        }

        public string CallType { get; set; }

        #endregion //Properties
    }
}
