/*
 * Wires the main window's panels to the core in both directions. AttachPanelHandlers, run from the
 * constructor, turns routed events and control events into core calls for calls, transfers,
 * history and address book searches, faxes and the home-panel settings. AssignePanelsCore binds
 * the panels to the core's collections and subscribes to its events, and each reply goes through
 * OnUI before it touches a control. The _numberChoiceAsked flag is set by the two number menu
 * items here and read by the listing handlers in the window's other half, so a number dialog opens
 * only after the user asked.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Threading;
using BridaTix.Client.RoutedEvents;
using BridaTix.Client.UserControls;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.ViewModels;
using BridaTix.Core;
using BridaTix.Notifier;

namespace BridaTix.Client
{
    /// <summary>
    /// The main window's call, history, address book, fax, home-panel and preference panels: the controls'
    /// events go to the core, the core's answers back to the controls and dialogs.
    /// </summary>
    public partial class NewUserWindow
    {
        /// <summary>
        /// Shared by the fax and managed number requests. The listing handlers open a dialog only
        /// while it is true and clear it when they do.
        /// </summary>
        private bool _numberChoiceAsked;

        /// <summary>
        /// The lambdas read Core only when their event fires, so they rely on AssigneCore having
        /// run before the first event.
        /// </summary>
        private void AttachPanelHandlers()
        {
            // The dial pad, contact list and history rows share OnCallStarted; they differ in
            // which field carries the callee.
            AddHandler(DialPad.CallStartedEvent, new CallStartedHandler(OnCallStarted));
            AddHandler(ListUserControl.CallStartedEvent, new CallStartedHandler(OnCallStarted));
            AddHandler(CallHistoryItemView.CallStartedEvent, new CallStartedHandler(OnCallStarted));
            // A user called from a chat tab starts a call with no prepared call object, only the
            // user.
            AddHandler(ChatListTabControl.RecipientCalledEvent, new RecipientCalledHandler((s, e) => Core.StartCall(null, e.User)));
            AddHandler(CallControl.CallClosedEvent, new CallEndedHandler((s, e) => Core.HangUpCall(e.Call)));
            AddHandler(CallControl.CallParkedEvent, new CallParkedHandler((s, e) => Core.ParkCall(e.Call)));
            AddHandler(CallControl.CallUnParkedEvent, new CallUnParkedHandler((s, e) => Core.UnParkCall(e.Call)));
            // Transfers from the call control and from the contact list share OnCallTransfer.
            AddHandler(CallControl.CallTransferEvent, new CallTransferHandler(OnCallTransfer));
            AddHandler(ListUserControl.CallTransferEvent, new CallTransferHandler(OnCallTransfer));
            AddHandler(CallSearchControl.CallListSearchEvent, new CallListSearchHandler((s, e) => Core.SearchCalls(e.Number, e.CallType, e.FromDate, e.ToDate)));
            // Clearing the search drops the number and the date range but keeps the call type sent
            // with the event.
            AddHandler(CallSearchControl.CallListSearchClearedEvent, new CallListSearchHandler((s, e) => Core.SearchCalls(null, e.CallType, null, null)));
            // The history's own refresh request uses the call type currently chosen in the search
            // control.
            CallHistory.OnCallListRefreshRequested += (s, e) => Core.SearchCalls(null, CallSearch.CallTypeSelected, null, null);
            AddHandler(AddressBookManagerControl.AddressBookSearchEvent, new AddressBookSearchHandler((s, e) => Core.SearchAddressBook(e.SearchText)));
            // With empty Initials the search text is left as it is and only the jump runs.
            AddHandler(AddressBookManagerControl.AddressBookBookmarkEvent, new AddressBookBookmarkHandler((s, e) =>
            {
                // A letter clears the control's search text: the list goes back to all entries, and the jump
                // is queued after the list is set.
                if (!string.IsNullOrEmpty(e.Initials))
                    Core.SearchAddressBook("");
                OnUI(() => AddressBook.SelectItem(Core.FindAddressBookBookmark(e.Initials)));
            }));
            AddHandler(FaxSendControl.FaxSentEvent, new FaxSendHandler((s, e) => Core.SendFax(e.FromAddress, e.ToNumber, e.Message, e.FileNames, e.IsAnonymous)));
            // Asks the core for the new page; the answer comes back as FaxesListReceived, handled
            // in AssignePanelsCore.
            FaxList.PaginationChanged += (s, e) => Core.GetFaxes(e.PaginationInfo);
            // Missed calls count as seen once the calls tab, whose history lists them, is shown.
            TabMain.SelectionChanged += (s, e) =>
            {
                // SelectionChanged is a bubbling routed event, so selectors nested inside the tabs
                // raise it too; only TabMain's own changes count.
                if (e.OriginalSource == TabMain && TabCalls.IsSelected)
                {
                    // Both the store's count and the notifier's count are reset, so neither keeps
                    // the old missed calls.
                    Core.LocalStore.ResetMissedCalls(Core.OSUser);
                    MessageNotifier.ResetMissedCalls();
                }
            };

            // The forwarding toggle goes straight to the core; the panel's state comes from
            // coreMgr.Home, its DataContext.
            AddHandler(HomeControl.TranfersPressedEvent, new RoutedEventHandler((s, e) => Core.ToggleCallForwarding()));
            // A null follow-me result leaves the field empty through the null-conditional.
            AddHandler(HomeControl.FollowMePressedEvent, new RoutedEventHandler((s, e) => Home.FollowMeNum.Text = Core.GetFollowMe()?.FollowMeNum));
            AddHandler(HomeControl.FollowMeSavedEvent, new RoutedEventHandler((s, e) => Core.SaveFollowMe(Home.FollowMeNum.Text)));
            AddHandler(HomeControl.TwinPressedEvent, new RoutedEventHandler((s, e) => Home.TwinNum.Text = Core.GetExtensionData()?.Mobile));
            // These two calls are made for their effect only; the returned data is not used here.
            AddHandler(HomeControl.SMSPressedEvent, new RoutedEventHandler((s, e) => Core.GetExtensionData()));
            AddHandler(HomeControl.CallWaitingPressedEvent, new RoutedEventHandler((s, e) => Core.GetExtensionData()));
            // Saving keeps the current active state, while the toggle on the next line sends its
            // negation together with the number typed.
            AddHandler(HomeControl.TwinSavedEvent, new RoutedEventHandler((s, e) => Core.SaveTwin(Home.TwinNum.Text, Core.Home.TwinIsActive)));
            AddHandler(HomeControl.TwinActiveStatusChangedEvent, new RoutedEventHandler((s, e) => Core.SaveTwin(Home.TwinNum.Text, !Core.Home.TwinIsActive)));
            // Sends the opposite of the current call-waiting state, so each press flips it.
            AddHandler(HomeControl.CallWaitingActiveStatusChangedEvent, new RoutedEventHandler((s, e) => Core.SaveCallWaiting(!Core.Home.CallWaitingIsActive)));
            AddHandler(HomeControl.VoiceMailPressedEvent, new RoutedEventHandler((s, e) =>
            {
                // Both fields come from one GetVoiceMail result; a null result clears both of
                // them.
                var voiceMail = Core.GetVoiceMail();
                Home.VMpassword.Text = voiceMail?.VmPassword;
                Home.VMemail.Text = voiceMail?.Email;
            }));
            AddHandler(HomeControl.VoiceMailSavedEvent, new RoutedEventHandler((s, e) => Core.SaveVoiceMail(Home.VMpassword.Text, Home.VMemail.Text)));
        }

        /// <summary>
        /// Runs from AssigneCore after DataContext is set and before the login and number handlers
        /// are added.
        /// </summary>
        private void AssignePanelsCore(CoreManager coreMgr)
        {
            Home.DataContext = coreMgr.Home;
            LstCalls.ItemsSource = coreMgr.Calls;
            // Each call's duration ticks on the window's thread; AssignTimer keeps a call's first timer only.
            coreMgr.Calls.CollectionChanged += (s, e) => OnUI(() =>
            {
                foreach (CallViewModel call in coreMgr.Calls)
                    call.AssignTimer(new DispatcherTimer());
            });
            // New calls reach the history from the web API at the first load and when a call is hung up; the
            // list's refresh reads the store, so a call deleted there stays deleted.
            coreMgr.Calls.CollectionChanged += (s, e) =>
            {
                // Only removals trigger a refresh; adds and replacements leave the history as it
                // is.
                if (e.Action == NotifyCollectionChangedAction.Remove)
                    coreMgr.RefreshCallHistory(CallSearch.CallTypeSelected);
            };
            // The history control gets the core for its own requests, and its list shows
            // CallsHistory.
            CallHistory.core = coreMgr;
            CallHistory.DataListBox.ItemsSource = coreMgr.CallsHistory;

            // Runs when the loader has finished. It copies the background kept in the local store
            // into the preferences view model, which the preferences window shows.
            coreMgr.DataLoaded += (s, e) =>
            {
                coreMgr.RefreshCallHistory(CallSearch.CallTypeSelected);
                OnUI(() => coreMgr.Preferences.ChatBackgroundImage = coreMgr.ChatBackgroundImage);
            };
            // The window's IsActive is passed along with the missed-call count.
            coreMgr.MissedCallsNotification += (s, e) => OnUI(() => MessageNotifier.Notify(new NotificationInfo(IsActive, NotificationType.OnlyMainInfo) { TotalMissedCalls = e.MissedCalls }));
            // The whole address book is set again as the data source on each change.
            coreMgr.AddressBookChanged += (s, e) => OnUI(() => AddressBook.DataSource = coreMgr.AddressBookItems);
            // Each page wraps the list and its pagination in a new view model, so the control gets
            // a fresh source.
            coreMgr.FaxesListReceived += (s, e) => OnUI(() => FaxList.DataSource = new PageListViewModel<object>(e.FaxesList.List, e.FaxesList.Pagination));
            coreMgr.FaxSendersReceived += (s, e) => OnUI(() => FaxSend.BindSenders(e.Senders));
            coreMgr.FaxOpened += (s, e) => OnUI(() =>
            {
                // Only the View action opens the fax here; other actions show nothing.
                if (e.ActionType == FileActionType.View)
                    FileUtility.OpenFileWithDefaultManager(e.FaxInfo.FullPath);
            });
        }

        /// <summary>
        /// DialPad puts the callee in e.Call.Recipient, the contact and history rows in e.Recipient.
        /// </summary>
        private void OnCallStarted(object sender, CallEventArgs e)
        {
            Core.StartCall(e.Call, e.Recipient);
        }

        private void OnCallTransfer(object sender, CallEventArgs e)
        {
            // CallingMode reaches the core as its enum name string.
            Core.TransferCall(e.Call, e.ExternalNumber, e.TransferType, e.ActiveCtrl, e.CallingMode.ToString());
        }

        private void FaxOpen_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no fax is selected or the selection is another type.
            var fax = FaxList.SelectedItem as FaxViewModel;
            if (fax != null)
                Core.OpenFax(fax, FileActionType.View);
        }

        private void FaxDelete_Click(object sender, RoutedEventArgs e)
        {
            var fax = FaxList.SelectedItem as FaxViewModel;
            if (fax != null)
                Core.DeleteFax(fax);
        }

        private void SenderInsert_Click(object sender, RoutedEventArgs e)
        {
            // The two text boxes are passed as typed, empty text included.
            Core.InsertFaxSender(TxtSenderNumber.Text, TxtSenderEmail.Text);
        }

        /// <summary>
        /// Changes the sender chosen in the fax form to the number and e-mail typed.
        /// </summary>
        private void SenderUpdate_Click(object sender, RoutedEventArgs e)
        {
            // An update is keyed by MailToFaxId, while a delete (below) is keyed by number and
            // e-mail.
            var faxSender = FaxSend.CmbFaxSenders.SelectedItem as FaxSenderViewModel;
            if (faxSender != null)
                Core.UpdateFaxSender(faxSender.MailToFaxId, TxtSenderNumber.Text, TxtSenderEmail.Text);
        }

        private void SenderDelete_Click(object sender, RoutedEventArgs e)
        {
            var faxSender = FaxSend.CmbFaxSenders.SelectedItem as FaxSenderViewModel;
            if (faxSender != null)
                Core.DeleteFaxSender(faxSender.Number, faxSender.Email);
        }

        private void MnuFaxNumber_Click(object sender, RoutedEventArgs e)
        {
            // Set before the request so the listing handler knows the user asked when the answer
            // arrives.
            _numberChoiceAsked = true;
            Core.RequestFaxNumbers();
        }

        private void MnuManagedNumber_Click(object sender, RoutedEventArgs e)
        {
            _numberChoiceAsked = true;
            Core.RequestManagedNumbers();
        }

        private void MnuPreferences_Click(object sender, RoutedEventArgs e)
        {
            // A modal dialog owned by this window, working on the same core.
            var dialog = new PreferencesWindow() { Owner = this };
            dialog.AssigneCore(Core);
            dialog.ShowDialog();
        }
    }
}
