using System.Windows;

namespace BridaTix.Client
{
    /// <summary>
    /// Payloads of the client's own delegates (Certificates.cs); no member of them is read yet.
    /// </summary>
    public class ChatRoomEventArgs
    {
    }

    public class RoomListEventArgs
    {
    }

    public class FileAvailableEventArgs
    {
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
