namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// An open chat room, private or conference.
    /// </summary>
    public class ChatViewModel : ChatRoomViewModel
    {
        public ChatViewModel(string roomID, bool isConference)
        {
            RoomID = roomID;
            IsConference = isConference;
            // The base constructor picked the history period before IsConference was set.
            if (isConference)
                MessagesRetrievedDate = BridaTix.Common.Enums.HistoryItems.OneMonthAgo;
        }
    }
}
