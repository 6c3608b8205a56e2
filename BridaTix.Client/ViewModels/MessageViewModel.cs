using System;
using BridaTix.Common;
using BridaTix.Common.ViewModels;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// One chat message. Chat items sort by the time they were sent.
    /// </summary>
    public class MessageViewModel : BaseModel, IChatItem
    {
        private string _text;
        private bool _isRead;

        public virtual string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                NotifyPropertyChanged("Text");
            }
        }

        public DateTime SentDate { get; set; }

        public virtual string SentDateView
        {
            get { return DateUtility.DateFormatDateTime(SentDate); }
        }

        public ChatRoomViewModel ChatRoom { get; set; }

        public bool IsRead
        {
            get { return _isRead; }
            set
            {
                _isRead = value;
                NotifyPropertyChanged("IsRead");
            }
        }

        public string Id { get; set; }

        public string SenderCTI { get; set; }

        /// <summary>
        /// 0 for the connected user, then the sender's place among the room's recipients plus one.
        /// </summary>
        public int UserIndex { get; set; }

        public bool IsMine { get; set; }

        public int CompareTo(IChatItem other)
        {
            return SentDate.CompareTo(other.SentDate);
        }
    }
}
