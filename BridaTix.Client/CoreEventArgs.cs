using System.Windows;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client
{
    /// <summary>
    /// Payloads of the client's own delegates (DelegatesAndEnums.cs).
    /// </summary>
    public class ChatRoomEventArgs
    {
        public ChatViewModel ChatRoom { get; set; }
    }

    public class RoomListEventArgs
    {
    }

    /// <summary>
    /// A chat attachment that is now on disk, and what was asked of it.
    /// </summary>
    public class FileAvailableEventArgs
    {
        public FileMessageViewModel FileMessage { get; set; }

        public string FilePath { get; set; }

        public FileActionType ActionType { get; set; }
    }

    public class ImageChangedEventArgs
    {
    }

    public class MessagesListEventArgs
    {
    }

    public class ContactEventArgs
    {
    }

    public class UserChangedEventArgs
    {
    }

    public class FaxSearchEventArgs : RoutedEventArgs
    {
    }

    public class FollowMeEventArgs : RoutedEventArgs
    {
    }
}
