/*
 * Wraps an inner tab control, tc, that shows one tab per ChatViewModel, and keeps its selection,
 * focus and a forward/backward cycle in step. Whenever a chat becomes selected, either through
 * SetFocus or through the tab control's own selection change, the plain ChatSelected event is
 * raised, and the selection handler also records the chat in FocusHolder. The ItemSource
 * dependency property pushes each new value through the CLR setter into tc, which also resets the
 * selection to the first tab. Events coming from the chat views inside the tabs are copied into
 * new args and re-raised as bubbling routed events owned by this control.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using BridaTix.Client.RoutedEvents;
using BridaTix.Client.Utilities;
using BridaTix.Client.ViewModels;
using BridaTix.Common;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for ChatListTabControl.xaml
    /// </summary>
    public partial class ChatListTabControl : UserControl
    {
        #region <Event Definitions>

        /// <summary>
        /// ChatSelected is a plain CLR event, not a routed one; RaiseSelectedItem invokes it only
        /// when at least one handler is attached.
        /// </summary>
        public delegate void ChatSelectedHandler(ChatEventArgs e);
        public event ChatSelectedHandler ChatSelected;

        public delegate void SelectionChangedEventHandler(SelectionChangedEventArgs e);
        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Each routed event below uses the Bubble strategy with this control as owner, so an
        /// ancestor element can handle them after the ChatView_* handlers re-raise them from here.
        /// </summary>
        public static readonly RoutedEvent MessageSentEvent = EventManager.RegisterRoutedEvent("MessageSent", RoutingStrategy.Bubble, typeof(MessageSentHandler), typeof(ChatListTabControl));
        public event MessageSentHandler MessageSent
        {
            add { AddHandler(MessageSentEvent, value); }
            remove { RemoveHandler(MessageSentEvent, value); }
        }

        public static readonly RoutedEvent TopicChangedEvent = EventManager.RegisterRoutedEvent("TopicChanged", RoutingStrategy.Bubble, typeof(ChangeTopicHandler), typeof(ChatListTabControl));
        public event ChangeTopicHandler TopicChanged
        {
            add { AddHandler(TopicChangedEvent, value); }
            remove { RemoveHandler(TopicChangedEvent, value); }
        }

        public static readonly RoutedEvent RecipientsAddedEvent = EventManager.RegisterRoutedEvent("RecipientsAdded", RoutingStrategy.Bubble, typeof(RecipientsAddedHandler), typeof(ChatListTabControl));
        public event RecipientsAddedHandler RecipientsAdded
        {
            add { AddHandler(RecipientsAddedEvent, value); }
            remove { RemoveHandler(RecipientsAddedEvent, value); }
        }

        /// <summary>
        /// PrivateToConference reuses the RecipientsAdded handler and args types, so the two events
        /// differ only by their RoutedEvent identifier.
        /// </summary>
        public static readonly RoutedEvent PrivateToConferenceEvent = EventManager.RegisterRoutedEvent("PrivateToConference", RoutingStrategy.Bubble, typeof(RecipientsAddedHandler), typeof(ChatListTabControl));
        public event RecipientsAddedHandler PrivateToConference
        {
            add { AddHandler(PrivateToConferenceEvent, value); }
            remove { RemoveHandler(PrivateToConferenceEvent, value); }
        }

        public static readonly RoutedEvent RoomHistoryEvent = EventManager.RegisterRoutedEvent("RoomHistory", RoutingStrategy.Bubble, typeof(RoomHistoryHandler), typeof(ChatListTabControl));
        public event RoomHistoryHandler RoomHistory
        {
            add { AddHandler(RoomHistoryEvent, value); }
            remove { RemoveHandler(RoomHistoryEvent, value); }
        }
     
        public static readonly RoutedEvent FileAttachedEvent = EventManager.RegisterRoutedEvent("FileAttached", RoutingStrategy.Bubble, typeof(FileAttachedHandler), typeof(ChatListTabControl));
        public event FileAttachedHandler FileAttached
        {
            add { AddHandler(FileAttachedEvent, value); }
            remove { RemoveHandler(FileAttachedEvent, value); }
        }

        public static readonly RoutedEvent FileClickedEvent = EventManager.RegisterRoutedEvent("FileClicked", RoutingStrategy.Bubble, typeof(FileClickedHandler), typeof(ChatListTabControl));
        public event FileClickedHandler FileClicked
        {
            add { AddHandler(FileClickedEvent, value); }
            remove { RemoveHandler(FileClickedEvent, value); }
        }

        public static readonly RoutedEvent RecipientCalledEvent = EventManager.RegisterRoutedEvent("RecipientCalled", RoutingStrategy.Bubble, typeof(RecipientCalledHandler), typeof(ChatListTabControl));
        public event RecipientCalledHandler RecipientCalled
        {
            add { AddHandler(RecipientCalledEvent, value); }
            remove { RemoveHandler(RecipientCalledEvent, value); }
        }

        public static readonly RoutedEvent RecipientMessagedEvent = EventManager.RegisterRoutedEvent("RecipientMessaged", RoutingStrategy.Bubble, typeof(RecipientMessageHandler), typeof(ChatListTabControl));
        public event RecipientMessageHandler RecipientMessaged
        {
            add { AddHandler(RecipientMessagedEvent, value); }
            remove { RemoveHandler(RecipientMessagedEvent, value); }
        }

        public static readonly RoutedEvent RecipientAttachedEvent = EventManager.RegisterRoutedEvent("RecipientAttached", RoutingStrategy.Bubble, typeof(RecipientAttachmentHandler), typeof(ChatListTabControl));
        public event RecipientAttachmentHandler RecipientAttached
        {
            add { AddHandler(RecipientAttachedEvent, value); }
            remove { RemoveHandler(RecipientAttachedEvent, value); }
        }

        #endregion

        public ChatListTabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The change callback forwards the new value to the CLR setter, which writes
        /// tc.ItemsSource; the getter reads tc rather than GetValue.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty =
            DependencyProperty.Register("ItemSource", typeof(IEnumerable), typeof(ChatListTabControl),
                                           new FrameworkPropertyMetadata(ItemSourceChangedCallback));
       
        public IEnumerable ItemSource
        {
            get { return tc.ItemsSource; }
            // Assigning a source always resets the selection to index 0, so the first chat in the
            // new collection becomes selected.
            set
            {
                tc.ItemsSource = value;
                tc.SelectedIndex = 0;
            }
        }

        public ItemCollection Items
        {
            get { return tc.Items; }
        }

        /// <summary>
        /// Yields null when nothing is selected or when the selected item is not a ChatViewModel.
        /// </summary>
        public ChatViewModel SelectedItem
        {
            get { return tc.SelectedItem as ChatViewModel; }
            set { tc.SelectedItem = value; }
        }

        public int SelectedIndex
        {
            get { return tc.SelectedIndex; }
            set { tc.SelectedIndex = value; }
        }

        public void AddResource(object key, object value)
        {
            Resources.Add(key, value);
        }

        /// <summary>
        /// RaiseSelectedItem is called explicitly because reselecting the already selected item
        /// raises no selection change, so ChatSelected still fires in that case.
        /// </summary>
        public void SetFocus(ChatViewModel item)
        {
            tc.Focus();
            tc.SelectedItem = item;
            RaiseSelectedItem(item);
        }

        private void RaiseSelectedItem(ChatViewModel item)
        {
            if (ChatSelected != null)
            {
                ChatEventArgs args = new ChatEventArgs();
                args.ChatRoom = item;
                ChatSelected(args);
            }
        }

        /// <summary>
        /// Does nothing unless a chat is selected and there are at least two tabs. With 3 tabs and
        /// index 2, newIndex 3 exceeds the last index 2, so it wraps to 0.
        /// </summary>
        public void SelectNext()
        {
            if (SelectedItem != null && Items.Count > 1)
            {
                var index = tc.SelectedIndex;
                var newIndex = index + 1;

                if(newIndex > tc.Items.Count - 1)
                {
                    newIndex = 0; // roll over
                }

                // The direct cast throws InvalidCastException for an item that is not a
                // ChatViewModel; a null entry is skipped and the selection stays as it was.
                var viewModel = ((ChatViewModel)Items[newIndex]);
                if (viewModel != null)
                    SetFocus(viewModel);
            }
        }

        /// <summary>
        /// Mirror of SelectNext: with 3 tabs and index 0, newIndex -1 is below 0, so it wraps to
        /// the last index, 2.
        /// </summary>
        public void SelectPrevious()
        {
            if (SelectedItem != null && Items.Count > 1)
            {
                var index = tc.SelectedIndex;
                var newIndex = index - 1;

                if (newIndex < 0)
                {
                    newIndex = tc.Items.Count - 1; // roll under
                }

                var viewModel = ((ChatViewModel)Items[newIndex]);
                if (viewModel != null)
                    SetFocus(viewModel);
            }
        }

        /// <summary>
        /// WPF calls this static callback with d set to the instance whose ItemSource changed; a
        /// null new value is passed through as well.
        /// </summary>
        private static void ItemSourceChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tabControl = d as ChatListTabControl;
            if (tabControl != null)
            {
                var items = (IEnumerable) e.NewValue;
                tabControl.ItemSource = items;
            }
        }

        /// <summary>
        /// The close button carries the room ID as a string in CommandParameter; the first chat in
        /// ActiveChats with that ID is closed. Nothing happens if DataContext is not a
        /// ChatsViewModel or no chat matches, and the Button cast throws if the original source is
        /// another element.
        /// </summary>
        private void cmdTabItemCloseButton_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as ChatsViewModel;
            if (viewModel != null)
            {
                string roomID = (string) ((Button)e.OriginalSource).CommandParameter;
                ChatViewModel chat = viewModel.ActiveChats.Where(c => c.RoomID == roomID).FirstOrDefault();
                if (chat != null)
                {
                    viewModel.ExecuteCloseChat(chat);
                }
            }
        }


        /// <summary>
        /// Selects the chat bound to the clicked menu item through SetFocus, so ChatSelected fires
        /// even when that chat is already the current tab.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = ((MenuItem)e.OriginalSource).DataContext as ChatViewModel;
            if (viewModel != null)
            {
                SetFocus(viewModel);
            }
        }

        /// <summary>
        /// Passes focus received by the user control on to the inner tab control.
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            tc.Focus();
            var content = tc.SelectedContentTemplate;
        }

        /// <summary>
        /// Reacts only when an item was added to the selection, so a change that only removes the
        /// selection is ignored. FocusHolder is updated before refocusing and raising ChatSelected.
        /// </summary>
        private void Tc_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                FocusHolder.CurrentChat = SelectedItem;
                FocusHolder.Target = FocusTarget.Chat;
                tc.Focus();
                RaiseSelectedItem(SelectedItem);
            }
        }



        /// <summary>
        /// Each ChatView_* handler builds new args tied to this control's own routed event, copies
        /// the incoming fields and raises them, so listeners see the event under this control's
        /// identifier.
        /// </summary>
        private void ChatView_SendMessage(object sender, MessageExchangeEventArgs e)
        {
            MessageExchangeEventArgs args = new MessageExchangeEventArgs(MessageSentEvent);
            args.SenderToken = e.SenderToken;
            args.Message = e.Message;
            args.RoomID = e.RoomID;
            args.Room = e.Room;

            RaiseEvent(args);
        }

        private void ChatView_TopicChanged(object sender, ChangeTopicEventArgs e)
        {
            ChangeTopicEventArgs args = new ChangeTopicEventArgs(TopicChangedEvent);
            args.Conference = e.Conference;

            RaiseEvent(args);
        }

        /// <summary>
        /// Recipients are appended into the new args' AddedRecipients list rather than the list
        /// being assigned.
        /// </summary>
        private void ChatView_RecipientsAdded(object sender, RecipientsAddedEventArgs e)
        {
            RecipientsAddedEventArgs args = new RecipientsAddedEventArgs(RecipientsAddedEvent);
            args.Room = e.Room;
            args.AddedRecipients.AddRange(e.AddedRecipients);
            RaiseEvent(args);
        }

        private void ChatView_PrivateToConference(object sender, RecipientsAddedEventArgs e)
        {
            RecipientsAddedEventArgs args = new RecipientsAddedEventArgs(PrivateToConferenceEvent);
            args.Room = e.Room;
            args.AddedRecipients.AddRange(e.AddedRecipients);
            RaiseEvent(args);
        }

        private void ChatView_RoomHistory(object sender, RoomHistoryEventArgs e)
        {
            RoomHistoryEventArgs args = new RoomHistoryEventArgs(RoomHistoryEvent);
            args.RoomID = e.RoomID;
            args.Period = e.Period;
            args.OldestMessageTime = e.OldestMessageTime;
            RaiseEvent(args);            
        }

        private void ChatView_OnFileAttached(object sender, FileAttachedEventArgs e)
        {
            FileAttachedEventArgs args = new FileAttachedEventArgs(FileAttachedEvent);
            args.RoomID = e.RoomID;
            args.AttachedFileName = e.AttachedFileName;
            RaiseEvent(args);
        }

        /// <summary>
        /// This forwarder and the three recipient forwarders below drop the event when DataContext
        /// is null; the forwarders above raise regardless.
        /// </summary>
        private void ChatView_OnFileClicked(object sender, FileClickedEventArgs e)
        {
            if(DataContext != null)
            {
                FileClickedEventArgs args = new FileClickedEventArgs(FileClickedEvent);
                args.FileMessage = e.FileMessage;
                args.ActionType = e.ActionType;
                RaiseEvent(args);   
            }
        }

        private void ChatView_OnRecipientCalled(object sender, UserEventArgs e)
        {
            if (DataContext != null)
            {
                UserEventArgs args = new UserEventArgs(RecipientCalledEvent);
                args.User = e.User;
                RaiseEvent(args);
            }
        }

        private void ChatView_OnRecipientMessaged(object sender, UserEventArgs e)
        {
            if (DataContext != null)
            {
                UserEventArgs args = new UserEventArgs(RecipientMessagedEvent);
                args.User = e.User;
                RaiseEvent(args);
            }
        }

        private void ChatView_OnRecipientAttached(object sender, UserEventArgs e)
        {
            if (DataContext != null)
            {
                UserEventArgs args = new UserEventArgs(RecipientAttachedEvent);
                args.User = e.User;
                RaiseEvent(args);
            }
        }
    }
}
