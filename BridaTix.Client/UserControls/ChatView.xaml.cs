/*
 * Code-behind for a chat view that turns user actions into bubbling routed events instead of
 * handling them itself. Sending, topic changes, file attachment, history requests, dropped
 * contacts and contact context-menu actions each build an event-args object from the view's
 * DataContext and raise it from this control for an ancestor to handle. The message textbox text
 * is mirrored into the view model's InsertedText on every change and cleared after a send. Focus
 * on the textbox is requested through ShouldHaveFocus or through the shared FocusHolder, which the
 * LayoutUpdated handler consumes once for the matching chat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Prism.Commands;
using BridaTix.Client.RoutedEvents;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.ViewModels;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client.UserControls
{
    public partial class ChatView
    {
        /// <summary>
        /// Each event is registered with bubble routing, so handlers on any ancestor of the view
        /// receive it; the CLR events below only wrap AddHandler and RemoveHandler.
        /// </summary>
        public static readonly RoutedEvent MessageSentEvent =
            EventManager.RegisterRoutedEvent(
                "MessageSent",
                RoutingStrategy.Bubble,
                typeof (RoutedEvents.MessageSentHandler),
                typeof (ChatView));

        public static readonly RoutedEvent TopicChangedEvent =
            EventManager.RegisterRoutedEvent(
                "TopicChanged",
                RoutingStrategy.Bubble,
                typeof (RoutedEvents.ChangeTopicHandler),
                typeof (ChatView));

        public static readonly RoutedEvent RecipientsAddedEvent =
            EventManager.RegisterRoutedEvent(
                "RecipientsAdded",
                RoutingStrategy.Bubble,
                typeof (RoutedEvents.RecipientsAddedHandler),
                typeof (ChatView));

        /// <summary>
        /// Shares the RecipientsAdded handler type and args, but is raised when a contact is
        /// dropped on a non-conference chat and carries the full recipient list.
        /// </summary>
        public static readonly RoutedEvent PrivateToConferenceEvent =
            EventManager.RegisterRoutedEvent(
                "PrivateToConference",
                RoutingStrategy.Bubble,
                typeof(RoutedEvents.RecipientsAddedHandler),
                typeof(ChatView));

        public static readonly RoutedEvent RoomHistoryEvent =
            EventManager.RegisterRoutedEvent(
                "RoomHistory",
                RoutingStrategy.Bubble,
                typeof(RoutedEvents.RoomHistoryHandler),
                typeof(ChatView));

        public static readonly RoutedEvent FileAttachedEvent =
            EventManager.RegisterRoutedEvent(
                "FileAttached",
                RoutingStrategy.Bubble,
                typeof(RoutedEvents.FileAttachedHandler),
                typeof(ChatView));

        public static readonly RoutedEvent FileClickedEvent =
            EventManager.RegisterRoutedEvent(
                "FileClicked",
                RoutingStrategy.Bubble,
                typeof(RoutedEvents.FileClickedHandler),
                typeof(ChatView));

        public static readonly RoutedEvent RecipientCalledEvent =
            EventManager.RegisterRoutedEvent(
                "RecipientCalled",
                RoutingStrategy.Bubble,
                typeof(RoutedEvents.RecipientCalledHandler),
                typeof(ChatView));

        public static readonly RoutedEvent RecipientMessagedEvent =
            EventManager.RegisterRoutedEvent(
                "RecipientMessaged",
                RoutingStrategy.Bubble,
                typeof(RoutedEvents.RecipientMessageHandler),
                typeof(ChatView));

        public static readonly RoutedEvent RecipientAttachedEvent =
            EventManager.RegisterRoutedEvent(
                "RecipientAttached",
                RoutingStrategy.Bubble,
                typeof(RoutedEvents.RecipientAttachmentHandler),
                typeof(ChatView));

        /// <summary>
        /// Plain dependency property with default false; its only side effect lives in the CLR
        /// setter below.
        /// </summary>
        public static readonly DependencyProperty ShouldHaveFocusProperty =
          DependencyProperty.Register("ShouldHaveFocus", typeof(bool), typeof(ChatView));

        public ChatView()
        {
            InitializeComponent();
            BindHistoryItems();
        }

        public bool ShouldHaveFocus
        {
            get { return (bool)GetValue(ShouldHaveFocusProperty); }
            // GatherFocus runs only when code assigns through this wrapper; WPF bindings and
            // styles call SetValue directly and skip it. Setting false just stores the value.
            set
            {
                if (value)
                {
                    GatherFocus();
                }
                SetValue(ShouldHaveFocusProperty, value);
            }
        }
        public event MessageSentHandler MessageSent
        {
            add { AddHandler(MessageSentEvent, value); }
            remove { RemoveHandler(MessageSentEvent, value); }
        }
        public event ChangeTopicHandler TopicChanged
        {
            add { AddHandler(TopicChangedEvent, value); }
            remove { RemoveHandler(TopicChangedEvent, value); }
        }
        public event RecipientsAddedHandler RecipientsAdded
        {
            add { AddHandler(RecipientsAddedEvent, value); }
            remove { RemoveHandler(RecipientsAddedEvent, value); }
        }

        public event RecipientsAddedHandler PrivateToConference
        {
            add { AddHandler(PrivateToConferenceEvent, value); }
            remove { RemoveHandler(PrivateToConferenceEvent, value); }
        }

        public event RoomHistoryHandler RoomHistory
        {
            add { AddHandler(RoomHistoryEvent, value); }
            remove { RemoveHandler(RoomHistoryEvent, value); }
        }

        public event FileAttachedHandler FileAttached
        {
            add { AddHandler(FileAttachedEvent, value); }
            remove { RemoveHandler(FileAttachedEvent, value); }
        }

        public event FileClickedHandler FileClicked
        {
            add { AddHandler(FileClickedEvent, value); }
            remove { RemoveHandler(FileClickedEvent, value); }
        }

        public event RecipientCalledHandler RecipientCalled
        {
            add { AddHandler(RecipientCalledEvent, value); }
            remove { RemoveHandler(RecipientCalledEvent, value); }
        }

        public event RecipientMessageHandler RecipientMessaged
        {
            add { AddHandler(RecipientMessagedEvent, value); }
            remove { RemoveHandler(RecipientMessagedEvent, value); }
        }

        public event RecipientAttachmentHandler RecipientAttached
        {
            add { AddHandler(RecipientAttachedEvent, value); }
            remove { RemoveHandler(RecipientAttachedEvent, value); }
        }

        /// <summary>
        /// Passes through ImagesHolder.Families; the view holds no emoticon data of its own.
        /// </summary>
        public Dictionary<string, List<EmoticonItem>> Families
        {
            get { return ImagesHolder.Families; }
        }

        /// <summary>
        /// Sends only when the trimmed text is non-empty: "  hi " goes out as "hi", while "   "
        /// raises nothing and leaves the box untouched. The routed event is raised first, then any
        /// ICommand stored in the button's Tag runs with the button's CommandParameter, and only
        /// then is the box cleared, so handlers still find the unsent text in the textbox.
        /// </summary>
        private void ExecuteSendMessage(Button button)
        {
            if (!string.IsNullOrEmpty(TxtMessageText.Text.Trim()))
            {
                // The DataContext is taken as a ChatRoomViewModel here; its sender ID, room ID and
                // the view model itself go into the args.
                var chatViewModel = DataContext as ChatRoomViewModel;
                var eventArgs = new MessageExchangeEventArgs(MessageSentEvent)
                    {
                        SenderToken = chatViewModel.Sender.CTIUserID,
                        Message = TxtMessageText.Text.Trim(),
                        RoomID = chatViewModel.RoomID,
                        Room = chatViewModel,
                    };

                // This will fire the event to whatever is subscribed to it.  You can check the eventargs to see
                // if you need to stop this event from happening if it matches certain criteria
                RaiseEvent(eventArgs);

                // This will be null if you are not handling it in the command pattern.
                var command = button.Tag as ICommand;
                if (command != null)
                {
                    command.Execute(button.CommandParameter);
                }

                ClearMessage();
            }
        }
        /// <summary>
        /// Clears both the view model's InsertedText and the textbox; the textbox change also fires
        /// TextChanged, which writes the same empty string again. Focus returns to the box for the
        /// next message.
        /// </summary>
        private void ClearMessage()
        {
            ((ChatViewModel)DataContext).InsertedText = string.Empty;
            TxtMessageText.Text = string.Empty;
            TxtMessageText.Focus();
        }

        private void BindHistoryItems()
        {
        }

        /// <summary>
        /// Focus() and Keyboard.Focus give the textbox keyboard focus; SetFocusedElement also
        /// records it as the logical focused element for this view.
        /// </summary>
        private void GatherFocus()
        {
            TxtMessageText.Focus();
            Keyboard.Focus(TxtMessageText);
            FocusManager.SetFocusedElement(this, TxtMessageText);
        }

        private void TxtMessageText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps InsertedText in step with each keystroke; while DataContext is null the text
            // is stored nowhere else.
            if (DataContext != null) ((ChatViewModel)DataContext).InsertedText = TxtMessageText.Text;
        }

        private void BtnSendText_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null) ExecuteSendMessage(button);
        }

        private void TxtMessageText_KeyUp(object sender, KeyEventArgs e)
        {
            // This makes Enter send messages.
            if (e.Key == Key.Return)
            {
                // Goes through the send button so its Tag command runs just as on a click.
                ExecuteSendMessage(BtnSendText);
            }
        }
        private void ChangeTopic_Click(object sender, RoutedEventArgs e)
        {
            // The view model is null when DataContext is not a ChatRoomViewModel; it is passed on
            // as the Conference either way and left to the handler.
            var chatViewModel = DataContext as ChatRoomViewModel;
            // Attach this to eventargs
            var eventArgs = new ChangeTopicEventArgs(TopicChangedEvent)
            {
                Conference = chatViewModel
            };
            // This will fire the event to whatever is subscribed to it.  You can check the eventargs to see
            // if you need to stop this event from happening if it matches certain criteria
            RaiseEvent(eventArgs);
        }
        private void AttachFile_Click(object sender, RoutedEventArgs e)
        {
            var chatViewModel = DataContext as ChatRoomViewModel;
            // Raises nothing unless DataContext is a ChatRoomViewModel, since the room ID comes
            // from it.
            if (chatViewModel != null)
            {
                // Attach this to eventargs
                var eventArgs = new FileAttachedEventArgs(FileAttachedEvent)
                {
                    RoomID = chatViewModel.RoomID
                };
                // This will fire the event to whatever is subscribed to it.  You can check the eventargs to see
                // if you need to stop this event from happening if it matches certain criteria
                RaiseEvent(eventArgs);
            }
        }

        /// <summary>
        /// Accepts only data stored under the "Contact" format as a UserViewModel, and uses the
        /// ListView's own DataContext as the chat. A contact whose CTIUserID is already among the
        /// recipients is ignored.
        /// </summary>
        private void LstRecipientConference_Drop(object sender, DragEventArgs e)
        {
            var elm = sender as ListView;
            var newRecipient = e.Data.GetData("Contact") as BridaTix.Common.ViewModels.UserViewModel;
            if (newRecipient != null)
            {
                var chatViewModel = elm.DataContext as ChatViewModel;
                if (chatViewModel != null)
                {
                    var existing = chatViewModel.Recipients.Where(r => r.CTIUserID == newRecipient.CTIUserID);
                    if (!existing.Any())
                    {
                        // In a conference only the new ID is sent: dropping user B on a conference
                        // with A yields AddedRecipients [B] through RecipientsAdded.
                        if (chatViewModel.IsConference)
                        {
                            var eventArgs = new RecipientsAddedEventArgs(RecipientsAddedEvent);
                            eventArgs.Room = chatViewModel;
                            eventArgs.AddedRecipients.Add(newRecipient.CTIUserID);
                            RaiseEvent(eventArgs);
                        }
                        else
                        {
                            // A private chat is turned into a conference instead: the args list
                            // every current recipient plus the newcomer, so dropping B on a
                            // private chat with A yields [A, B] through PrivateToConference.
                            var eventArgs = new RecipientsAddedEventArgs(PrivateToConferenceEvent);
                            eventArgs.Room = chatViewModel;
                            var recipients =
                                chatViewModel.Recipients.Select(r => r).ToList();

                            foreach (var rnt in recipients)
                            {
                                eventArgs.AddedRecipients.Add(rnt.CTIUserID);
                            }

                            // Keeps each ID in the list once.
                            if (!eventArgs.AddedRecipients.Contains(newRecipient.CTIUserID))
                            {
                                eventArgs.AddedRecipients.Add(newRecipient.CTIUserID);
                            }

                            RaiseEvent(eventArgs);
                        }
                    }
                }
            }
        }

        private void LstRecipientConference_DragOver(object sender, DragEventArgs e)
        {
            var elm = sender as ListViewItem;
            var user = elm.DataContext as UserViewModel;
        }

        private void LstRecipientConference_DragEnter(object sender, DragEventArgs e)
        {
            // Refuses the drag by setting the effect to None when it carries no "Contact" data or
            // when it started from the list itself.
            if (!e.Data.GetDataPresent("Contact") || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void MnuHistory_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                var mnuItem = sender as MenuItem;
                // The menu item's CommandParameter must be a KeyValuePair of HistoryItems and
                // string; only its key is used, as the requested period.
                var keyPair = (KeyValuePair<HistoryItems, string>) mnuItem.CommandParameter;
                var chatViewModel = DataContext as ChatRoomViewModel;
                // Along with the period, the request carries the room ID and the view model's
                // OldestMessageTime.
                var eventArgs = new RoomHistoryEventArgs(RoomHistoryEvent)
                    {
                        RoomID = chatViewModel.RoomID,
                        Period = keyPair.Key,
                        OldestMessageTime = chatViewModel.OldestMessageTime,
                    };
                RaiseEvent(eventArgs);
            }
        }

        private void MenuHistory_Click(object sender, RoutedEventArgs e)
        {
        }

        private void MnuEmoticon_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                var mnuItem = sender as MenuItem;
                if (mnuItem != null)
                {
                    // CommandParameter holds the emoticon text; null, non-string or empty values
                    // insert nothing.
                    var emoticon = mnuItem.CommandParameter as String;
                    if (!string.IsNullOrEmpty(emoticon))
                    {
                        // Pads the emoticon with spaces and moves the caret to the end: "hi" plus
                        // ":)" becomes "hi :) ".
                        TxtMessageText.Text += " " + emoticon + " ";
                        TxtMessageText.CaretIndex = TxtMessageText.Text.Length;
                        // Focus is not taken here; the request is stored in FocusHolder, setting
                        // Target resets Done, and the next layout pass of the view bound to this
                        // chat takes focus.
                        FocusHolder.CurrentChat = DataContext as BridaTix.Client.ViewModels.ChatViewModel;
                        FocusHolder.Target = FocusTarget.Chat;
                    }
                }
            }
        }

        /// <summary>
        /// Making icons fill in the available space.
        /// </summary>
        private void MenuItemImage_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizes the image as a square from the presenter's height: with ActualHeight 24 and a
            // margin of 2 on every side, width and height both become 20. Nothing changes when the
            // parent is not a ContentPresenter.
            var image = sender as Image;
            var presenter = VisualTreeHelper.GetParent(image) as ContentPresenter;

            if (presenter != null)
            {

                double hPadding = 0, vPadding = 0;
                hPadding = image.Margin.Left + image.Margin.Right;
                vPadding = image.Margin.Bottom + image.Margin.Top;

                image.Width = presenter.ActualHeight - hPadding;
                image.Height = presenter.ActualHeight - vPadding;
            }
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass of every ChatView, so this check returns at
        /// once unless a request is pending.
        /// </summary>
        private void UserControl_LayoutUpdated(object sender, EventArgs e)
        {
            if (!FocusHolder.Done)
            {
                var chatViewModel = DataContext as ChatViewModel;
                // Matches by reference, so only the view whose DataContext is the exact requested
                // chat acts.
                if (FocusHolder.Target == FocusTarget.Chat && 
                    FocusHolder.CurrentChat != null && 
                    chatViewModel != null &&
                    chatViewModel == FocusHolder.CurrentChat)
                {
                    // Only the conversation that is actually displayed will have their textbox to focus
                    GatherFocus();
                    // Marks the request handled, which also clears CurrentChat, so focus is taken
                    // once per request.
                    FocusHolder.Done = true;
                }
            }
        }

        /// <summary>A click on a file message opens it once downloaded, through the forwarder below.</summary>
        private void BtnFile_Click(object sender, RoutedEventArgs e)
        {
            // Wraps the clicked element's DataContext, which must be a FileMessageViewModel, with
            // the View action and hands it to FileMessageView_OnFileClicked, so both click paths
            // raise the event the same way.
            FileMessageView_OnFileClicked(sender, new FileClickedEventArgs(FileClickedEvent) { FileMessage = (FileMessageViewModel)((FrameworkElement)sender).DataContext, ActionType = FileActionType.View });
        }

        private void FileMessageView_OnFileClicked(object sender, FileClickedEventArgs e)
        {
            // Raises a fresh FileClickedEvent from this view, copying only the file message and
            // action type, and does nothing while DataContext is null.
            if (DataContext != null)
            {
                // Attach this to eventargs
                var eventArgs = new FileClickedEventArgs(FileClickedEvent)
                {
                    FileMessage = e.FileMessage,
                    ActionType = e.ActionType
                };
                // This will fire the event to whatever is subscribed to it.  You can check the eventargs to see
                // if you need to stop this event from happening if it matches certain criteria
                RaiseEvent(eventArgs);
            }
        }

        /// <summary>
        /// The contact context-menu handlers share one shape: the menu item's CommandParameter must
        /// be a UserViewModel, which is raised in a UserEventArgs under the matching event, here
        /// RecipientMessaged; anything else is ignored.
        /// </summary>
        private void CcxSendMessage_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            if (item != null)
            {
                var user = item.CommandParameter as UserViewModel;
                if (user != null)
                {
                    var eventArgs = new UserEventArgs(RecipientMessagedEvent);
                    eventArgs.User = user;
                    RaiseEvent(eventArgs);
                }
            }
        }

        private void CcxSendFile_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            if (item != null)
            {
                var user = item.CommandParameter as UserViewModel;
                if (user != null)
                {
                    // Same pattern as above, raised as RecipientAttached.
                    var eventArgs = new UserEventArgs(RecipientAttachedEvent);
                    eventArgs.User = user;
                    RaiseEvent(eventArgs);
                }
            }
        }

        private void CcxCall_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            if (item != null)
            {
                var user = item.CommandParameter as UserViewModel;
                if (user != null)
                {
                    // Same pattern as above, raised as RecipientCalled.
                    var eventArgs = new UserEventArgs(RecipientCalledEvent);
                    eventArgs.User = user;
                    RaiseEvent(eventArgs);
                }
            }
        }

        private void CcxRemoveRecipient_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
