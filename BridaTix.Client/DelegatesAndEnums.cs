/*
 * Declares the delegate signatures and small enums that the client's namespaces use for events and
 * modes, plus interfaces for message event data and view-model items. Delegates in the
 * BridaTix.Client and Utilities namespaces mostly take only an event-args object, while those in
 * RoutedEvents and UserControls also take a sender. Nothing here holds state or logic, so each
 * type is a contract that the code raising or handling it elsewhere must match exactly.
 */
using System;
using BridaTix.Common;

namespace BridaTix.Client
{
    public delegate void ChatRoomHandler(ChatRoomEventArgs e);
    public delegate void ChatRoomListHandler(RoomListEventArgs e);
    public enum FileActionType
    {
        /// <summary>
        /// Download is pinned to 0, so default(FileActionType) is Download and View gets 1.
        /// </summary>
        Download = 0,
        View,
    }
    public delegate void FileAvailableHandler(FileAvailableEventArgs e);
    public delegate void FileMessageHandler(FileMetadataEventArgs e);
    /// <summary>
    /// Members take implicit values 0 to 4 in declaration order, so inserting or reordering one
    /// changes the number behind every later member.
    /// </summary>
    public enum FocusTarget
    {
        Chat,
        DialPad,
        SearchFax,
        SearchContact,
        SearchAddressBook,
    }
    public delegate void GlobalPreferenceEventHandler(GlobalPreferencesEventArgs args);
    /// <summary>
    /// MessageHandler takes this interface rather than a concrete class, so any type carrying a
    /// sent JSONMessage and a session id string can be passed to it.
    /// </summary>
    public interface IMessageEventArgs
    {
        BridaTix.Common.JSON.JSONMessage SentMessage { get; set; }
        string SessionID { get; set; }
    }
    /// <summary>
    /// Together with ImageReceivedHandler, these are the only delegates in this namespace whose
    /// signature includes a sender.
    /// </summary>
    public delegate void ImageChangedHandler(object sender, ImageChangedEventArgs e);
    public delegate void ImageReceivedHandler(object sender, ImageReceivedEventArgs e);
    public delegate void InvitationReceivedHandler(InvitationEventArgs e);
    public delegate void LoadingMessageEventHandler(LoadingMessageEventArgs args);
    public delegate void LoginHandler(LoginEventArgs e);
    public delegate void MessageHandler(IMessageEventArgs e);
    public delegate void MessageLoadingHandler(MessageLoadingEventArgs e);
    public delegate void MessagesListHandler(MessagesListEventArgs e);
    public delegate void OwnedPreferenceEventHandler(OwnedPreferencesEventArgs args);
    public delegate void PhoneStatusChangedHandler(ContactEventArgs e);
    public delegate void UserChangedHandler(UserChangedEventArgs e);
    public delegate void UsersListHandler(ContactsListEventArgs e);
}
namespace BridaTix.Client.Controls
{
    /// <summary>
    /// Instant is 0, so an unset SearchMode field reads as Instant.
    /// </summary>
    public enum SearchMode
    {
        Instant,
        Delayed,
    }
}
namespace BridaTix.Client.RoutedEvents
{
    public delegate void AddressBookBookmarkHandler(object sender, AddressBookBookmarkEventArgs e);
    public delegate void AddressBookSearchHandler(object sender, AddressBookSearchEventArgs e);
    /// <summary>
    /// Five call delegates share CallEventArgs, yet they are separate delegate types: one handler
    /// method can match all of them, but an instance of one type cannot be assigned to another.
    /// </summary>
    public delegate void CallEndedHandler(object sender, CallEventArgs e);
    public delegate void CallListSearchHandler(object sender, CallListSearchEventArgs e);
    public delegate void CallParkedHandler(object sender, CallEventArgs e);
    public delegate void CallStartedHandler(object sender, CallEventArgs e);
    public delegate void CallTransferHandler(object sender, CallEventArgs e);
    public delegate void CallUnParkedHandler(object sender, CallEventArgs e);
    public delegate void ChangeTopicHandler(object sender, ChangeTopicEventArgs e);
    public delegate void ChatEndedHandler(object sender, ChatEventArgs e);
    public delegate void ChatStartedHandler(object sender, ChatEventArgs e);
    public delegate void ChatStatusChangedHandler(object sender, ChatStatusChangedEventArgs e);
    public delegate void FaxPrepareHandler(object sender, FaxPrepareEventArgs e);
    public delegate void FaxSearchHandler(object sender, FaxSearchEventArgs e);
    public delegate void FaxSendHandler(object sender, FaxSendEventArgs e);
    public delegate void FileAttachedHandler(object sender, FileAttachedEventArgs e);
    public delegate void FileClickedHandler(object sender, FileClickedEventArgs e);
    public delegate void FollowMePressedHandler(object sender, FollowMeEventArgs e);
    public delegate void MessageSentHandler(object sender, MessageExchangeEventArgs e);
    /// <summary>
    /// Four delegates here share UserEventArgs and differ only in the delegate type.
    /// </summary>
    public delegate void RecipientAttachmentHandler(object sender, UserEventArgs e);
    public delegate void RecipientCalledHandler(object sender, UserEventArgs e);
    public delegate void RecipientMessageHandler(object sender, UserEventArgs e);
    public delegate void RecipientsAddedHandler(object sender, RecipientsAddedEventArgs e);
    public delegate void RoomHistoryHandler(object sender, RoomHistoryEventArgs e);
    public delegate void UserClickedHandler(object sender, UserEventArgs e);
}
namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Direct is 0, so it is the default value of a CallingMode field.
    /// </summary>
    public enum CallingMode
    {
        Direct,
        Internal,
        FollowMe,
        Other,
    }
    public enum FileSelectorMode
    {
        Open,
        Save,
    }
    public delegate void PaginationChangedHandler(object sender, PaginationChangedEventArgs e);
}
namespace BridaTix.Client.Utilities
{
    /// <summary>
    /// Like NetworkLostHandler, this passes plain System.EventArgs with no sender.
    /// </summary>
    public delegate void NetworkAvailableHandler(System.EventArgs e);
    public enum NetworkCheckingMode
    {
        WaitingNetwork,
        Pinger,
    }
    public delegate void NetworkLostHandler(System.EventArgs e);
}
namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// Items compare with each other, and each exposes two string keys.
    /// </summary>
    public interface IAddressBookItem : IComparable<IAddressBookItem>
    {
        string InitialLetter { get; }
        string SortingString { get; }
    }
    /// <summary>
    /// SentDate and SentDateView are read-only through this interface, while ChatRoom, IsRead and
    /// Id can be set.
    /// </summary>
    public interface IChatItem : System.ComponentModel.INotifyPropertyChanged, System.IComparable<IChatItem>
    {
        System.DateTime SentDate { get; }
        string SentDateView { get; }
        ChatRoomViewModel ChatRoom { get; set; }
        bool IsRead { get; set; }
        string Id { get; set; }
    }
}
