/*
 * The main window reacts to the core and to the chat controls. The constructor routes the chat
 * tabs' and lists' routed events to core calls, and AssigneCore subscribes to the core's events.
 * Each core event is answered through OnUI on the window's thread: the login and main panels are
 * swapped, choice dialogs are opened, and notifications and downloaded files are shown. Before any
 * login, AssigneCore fills the login form from the user remembered on this machine. Closing the
 * window logs out only while authenticated, then shuts the application down.
 */
using System;
using System.Linq;
using System.Windows;
using BridaTix.Client.UserControls;
using BridaTix.Client.Utilities;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using BridaTix.Core;
using BridaTix.Notifier;
using Microsoft.Win32;

namespace BridaTix.Client
{
    /// <summary>
    /// The main window: the login panel, then the contacts, conferences, chats and the other
    /// panels. It hands the user controls' events to the core and opens the dialogs the core's
    /// events call for.
    /// </summary>
    public partial class NewUserWindow : BridaTixWindow
    {
        /// <summary>
        /// Handlers added here read Core only when they fire, so they work once AssigneCore has
        /// given the window its core.
        /// </summary>
        public NewUserWindow()
        {
            InitializeComponent();

            AddHandler(ListUserControl.ChatStartedEvent, new RoutedEvents.ChatStartedHandler((s, e) => Core.StartChat(e.Recipient)));
            AddHandler(ListConferenceControl.ChatStartedEvent, new RoutedEvents.ChatStartedHandler((s, e) => Core.OpenConference(e.Conference)));
            AddHandler(ChatListTabControl.MessageSentEvent, new RoutedEvents.MessageSentHandler((s, e) => Core.SendMessage(e.Room, e.Message)));
            AddHandler(ChatListTabControl.TopicChangedEvent, new RoutedEvents.ChangeTopicHandler(ChatTabs_TopicChanged));
            // Adds recipients to the existing room found by RoomID.
            AddHandler(ChatListTabControl.RecipientsAddedEvent, new RoutedEvents.RecipientsAddedHandler((s, e) => Core.AddParticipants(e.Room.RoomID, e.AddedRecipients)));
            // Turns a private chat into a conference whose topic is the room's header, with the
            // recipients just added.
            AddHandler(ChatListTabControl.PrivateToConferenceEvent, new RoutedEvents.RecipientsAddedHandler((s, e) => Core.StartConference(e.Room.Header, e.AddedRecipients)));
            AddHandler(ChatListTabControl.RoomHistoryEvent, new RoutedEvents.RoomHistoryHandler(ChatTabs_RoomHistory));
            AddHandler(ChatListTabControl.FileAttachedEvent, new RoutedEvents.FileAttachedHandler(ChatTabs_FileAttached));
            AddHandler(ChatListTabControl.FileClickedEvent, new RoutedEvents.FileClickedHandler((s, e) => Core.DownloadFile(e.FileMessage, e.ActionType)));
            AddHandler(ChatListTabControl.RecipientMessagedEvent, new RoutedEvents.RecipientMessageHandler((s, e) => Core.StartChat(e.User)));
            // Selecting a chat shows its recipients in the side list and marks its messages read.
            ChatTabs.ChatSelected += e =>
            {
                Recipients.ItemSource = e.ChatRoom.Recipients;
                Core.MarkAsRead(e.ChatRoom);
            };

            NetworkMonitor.NetworkLost += e => MessageNotifier.NotifyDisconnectedNetwork("BridaTix", "Rete non disponibile", this);
            NetworkMonitor.NetworkAvailable += e => MessageNotifier.NotifyConnectedNetwork("BridaTix", this);
            // A click on a notification brings the window back (hide false).
            MessageNotifier.ApplicationFocusRequested += (s, e) => ActionOpen(false);
            AttachPanelHandlers();
        }

        /// <summary>
        /// Each call adds every handler again, so one call per window gives one reaction per core
        /// event.
        /// </summary>
        public override void AssigneCore(CoreManager coreMgr)
        {
            base.AssigneCore(coreMgr);
            DataContext = coreMgr;
            AssignePanelsCore(coreMgr);

            coreMgr.LoggedOn += e => OnUI(() =>
            {
                PnlLogin.Visibility = Visibility.Collapsed;
                PnlMain.Visibility = Visibility.Visible;
                // For example, an empty FullName with CTIUserID "201" shows "201".
                MyUser.FullName = string.IsNullOrEmpty(e.ConnectedUser.FullName) ? e.ConnectedUser.CTIUserID : e.ConnectedUser.FullName;
            });
            // The core's message follows a fixed prefix. BtnLogin_Click clears it before the next
            // attempt.
            coreMgr.LoginFailed += e => OnUI(() => TxtLoginError.Text = "Accesso non riuscito. " + e.Message);
            coreMgr.LoadingMessage += e => OnUI(() => TxtLoading.Text = e.Message);
            coreMgr.ExtensionSelectionRequested += (s, e) => OnUI(() =>
            {
                var dialog = new ExtensionSelectionWindow() { Owner = this };
                dialog.AssigneCore(Core);
                dialog.SetData(e.AvailableExtensions);
                dialog.ShowDialog();
            });
            coreMgr.FaxNumbersListed += (s, e) => OnUI(() =>
            {
                // An unasked or empty listing opens nothing. An empty listing leaves the flag set,
                // so the next non-empty listing of either kind opens its dialog.
                if (!_numberChoiceAsked || e.FaxNumbers.Count == 0)
                    return;
                // Cleared before ShowDialog. A listing that runs during the dialog's nested
                // message loop then returns at once instead of opening a second dialog.
                _numberChoiceAsked = false;
                var dialog = new FaxNumberSelectionWindow() { Owner = this };
                dialog.AssigneCore(Core);
                dialog.SetData(e.FaxNumbers);
                dialog.ShowDialog();
            });
            coreMgr.ManagedNumbersListed += (s, e) => OnUI(() =>
            {
                if (!_numberChoiceAsked || e.Numbers.Count == 0)
                    return;
                _numberChoiceAsked = false;
                var dialog = new ManagedNumberSelectionWindow() { Owner = this };
                dialog.AssigneCore(Core);
                dialog.SetData(e.Numbers);
                dialog.ShowDialog();
            });
            coreMgr.InvitationReceived += e => OnUI(() =>
            {
                var dialog = new InvitationNotificationWindow() { Owner = this };
                dialog.AssigneCore(Core);
                dialog.SetData(e.ContactInfo);
                dialog.ShowDialog();
            });
            // Switches to the chats tab and gives focus to the opened room.
            coreMgr.ChatRoomOpened += e => OnUI(() =>
            {
                TabChats.IsSelected = true;
                ChatTabs.SetFocus(e.ChatRoom);
            });
            // The unread total is summed over the active chats when the queued action runs, not
            // when the message arrived.
            coreMgr.MessageReceived += e => OnUI(() => MessageNotifier.Notify(new NotificationInfo(IsActive, NotificationType.NewMessage)
            {
                // The notifier shortens the text it is given: it gets a copy.
                Message = new JSONMessage() { MessageText = e.SentMessage.MessageText, SenderName = e.SentMessage.SenderName },
                TotalUnreadMessages = Core.Chats.ActiveChats.Sum(c => c.UnReadMessages),
            }));
            // A true ringing flag shows the incoming-call notice; false hides it.
            coreMgr.IncomingCall += (s, ringing) => OnUI(() =>
            {
                if (ringing)
                    MessageNotifier.Notify(new NotificationInfo(IsActive, NotificationType.IncomingCall));
                else
                    MessageNotifier.HideIncomingCall();
            });
            coreMgr.FileAvailable += e => OnUI(() =>
            {
                // Only the View action opens the file, but the downloaded notice is shown for
                // every action.
                if (e.ActionType == FileActionType.View)
                    FileUtility.OpenFileWithDefaultManager(e.FilePath);
                MessageNotifier.Notify(new NotificationInfo(IsActive, NotificationType.AttachmentDownloaded));
            });

            // Only a user with RememberMe and a stored password comes back. The form is filled,
            // but nothing is sent until the login button is pressed.
            var remembered = coreMgr.RememberedUser;
            if (remembered != null)
            {
                TxtUser.Text = remembered.CTIUserID;
                TxtPassword.Password = remembered.Pwd;
                TxtPbx.Text = remembered.PbxID;
                ChkRememberMe.IsChecked = true;
            }
        }

        /// <summary>Shows the window again, from the tray; with hide true it goes back there.</summary>
        public void ActionOpen(bool hide)
        {
            // The hide branch returns before Show, so a hidden window is not activated.
            if (hide)
            {
                Hide();
                return;
            }
            Show();
            // A minimized window is restored first, so Activate brings it into view.
            if (WindowState == WindowState.Minimized)
                WindowState = WindowState.Normal;
            Activate();
        }

        private void OnUI(Action action)
        {
            // BeginInvoke queues the action and returns without waiting; queued actions run in
            // order on the window's thread.
            Dispatcher.BeginInvoke(action);
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            // The result of Login is not used: a failure arrives through LoginFailed, which writes
            // the message.
            TxtLoginError.Text = "";
            // IsChecked is a nullable bool, so the indeterminate null counts as false.
            Core.Login(TxtUser.Text, TxtPassword.Password, TxtPbx.Text, ChkRememberMe.IsChecked == true);
        }

        private void MnuLogout_Click(object sender, RoutedEventArgs e)
        {
            // The form fields are left as they were, ready for the next login.
            Core.Logout();
            PnlMain.Visibility = Visibility.Collapsed;
            PnlLogin.Visibility = Visibility.Visible;
        }

        private void MnuBlacklist_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new ManageBlacklistedWindow() { Owner = this };
            dialog.AssigneCore(Core);
            dialog.ShowDialog();
        }

        private void MnuConference_Click(object sender, RoutedEventArgs e)
        {
            // The conference starts only if the dialog is confirmed, and every selected contact is
            // cast to UserViewModel.
            var dialog = new ChangeTopicWindow() { Owner = this, Message = "Argomento della conferenza" };
            dialog.AssigneCore(Core);
            if (dialog.ShowDialog() == true)
                Core.StartConference(dialog.Topic, LstContacts.SelectedItems.Cast<UserViewModel>().Select(u => u.CTIUserID).ToList());
        }

        private void MnuAbout_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new AboutWindow() { Owner = this };
            dialog.AssigneCore(Core);
            dialog.ShowDialog();
        }

        private void ChatTabs_TopicChanged(object sender, ChangeTopicEventArgs e)
        {
            // The dialog opens with the conference's current title already filled in.
            var dialog = new ChangeTopicWindow() { Owner = this, Message = "Nuovo argomento", Topic = e.Conference.Title };
            dialog.AssigneCore(Core);
            if (dialog.ShowDialog() == true)
                Core.ChangeTopic(e.Conference.RoomID, dialog.Topic);
        }

        private void ChatTabs_RoomHistory(object sender, RoomHistoryEventArgs e)
        {
            // A room no longer among the active chats is ignored.
            ChatViewModel room = Core.Chats.ActiveChats.FirstOrDefault(c => c.RoomID == e.RoomID);
            if (room != null)
                Core.RequestHistory(room, e.Period);
        }

        private void ChatTabs_FileAttached(object sender, FileAttachedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            // A cancelled file dialog sends nothing.
            if (dialog.ShowDialog(this) == true)
                Core.SendFile(e.RoomID, dialog.FileName);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Logout is sent only while authenticated; shutdown happens in either case.
            if (Core.Session.IsAuthenticated)
                Core.Logout();
            Application.Current.Shutdown();
        }
    }
}
