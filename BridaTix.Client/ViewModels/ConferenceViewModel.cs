/*
 * A bindable view model for one conference row. Its setters raise change notifications, and the
 * computed DateDescription and HasUnReadMessages are announced again from the setters of the
 * values they are derived from.
 */
using BridaTix.Common;
using BridaTix.Common.ViewModels;
using System;
using Newtonsoft.Json;

namespace BridaTix.Client.ViewModels
{
    public class ConferenceViewModel : BaseModel
    {
        private string _topic;
        private DateTime _conferenceDate;
        private int _unReadMessages;

        public string Id { get; set; }
        public string Topic
        {
            get
            {
                return _topic;
            }
            set
            {
                _topic = value;
                NotifyPropertyChanged("Topic");
            }
        }
        public DateTime ConferenceDate
        {
            get
            {
                return _conferenceDate;
            }
            set
            {
                _conferenceDate = value;
                NotifyPropertyChanged("ConferenceDate");
                // DateDescription has no setter of its own, so it must be announced here;
                // otherwise a bound date group label would keep its old text.
                NotifyPropertyChanged("DateDescription");
            }
        }

        public string DateDescription
        {
            get
            {
                // Only the date part is passed, so the time of day has no effect on the group.
                return DateUtility.GetDateGroup(ConferenceDate.Date);
            }
        }

		/// <summary>
		/// A plain auto-property that raises no notification, so later changes are not pushed to
		/// bindings.
		/// </summary>
		public string OldestMessageTime { get; set; }

		public int UnReadMessages
        {
            get
            {
                return _unReadMessages;
            }
            set
            {
                _unReadMessages = value;
                NotifyPropertyChanged("UnReadMessages");
                // Going from 0 to 3 unread flips HasUnReadMessages from false to true, and
                // bindings see that only through this extra notification.
                NotifyPropertyChanged("HasUnReadMessages");
            }
        }

        public bool HasUnReadMessages
        {
            get
            {
                return UnReadMessages > 0;
            }
        }

        /// <summary>
        /// Left out of JSON serialization; every conference returns the same relative group icon
        /// path.
        /// </summary>
        [JsonIgnore()]
        public string IconFullPath
        {
            get
            {
                return "Images/UsersDefaults/Group.png";
            }
        }
    }
}
