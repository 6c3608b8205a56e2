/*
 * Shows one contact row whose DataContext is expected to be a UserViewModel, and turns user
 * gestures into bubbling routed events for ancestors to handle. The chat and call areas and
 * buttons raise ChatStarted and CallStarted, a left-button release raises UserClicked, and
 * dropping a dragged "Call" onto the row raises CallTransfer after a confirmation box. The row is
 * also a drag source: moving with the left button held starts a drag that carries the contact
 * under the "Contact" key. IsSelected, DetailsHeight and CurrentCall are announced through
 * PropertyChanged, and the details grid is held open while any of the row's context menus is
 * shown.
 */
namespace BridaTix.Client.UserControls
{
    using BridaTix.API;
    using BridaTix.Client.ViewModels;
    using BridaTix.Common.ViewModels;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BridaTix.Client.RoutedEvents;
    using System.Windows;
    using System;
    using System.Linq;

    /// <summary>
    /// Interaction logic for ListUserControl.xaml
    /// </summary>
    public partial class ListUserControl : UserControl, INotifyPropertyChanged
    {
        #region Events Declaration
        /// <summary>
        /// Raised through both NotifyPropertyChanged and OnPropertyChanged; each checks for null,
        /// so nothing happens when there are no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Handlers are stored in the element's routed-event table, so subscribing here is the same
        /// as AddHandler with CallStartedEvent; the three events below follow the same pattern.
        /// </summary>
        public event CallStartedHandler CallStarted
        {
            add { AddHandler(CallStartedEvent, value); }
            remove { RemoveHandler(CallStartedEvent, value); }
        }

        public event ChatStartedHandler ChatStarted
        {
            add { AddHandler(ChatStartedEvent, value); }
            remove { RemoveHandler(ChatStartedEvent, value); }
        }

        public event CallTransferHandler CallTransfer
        {
            add { AddHandler(CallTransferEvent, value); }
            remove { RemoveHandler(CallTransferEvent, value); }
        }

        public event UserClickedHandler UserClicked
        {
            add { AddHandler(UserClickedEvent, value); }
            remove { RemoveHandler(UserClickedEvent, value); }
        }
        #endregion

        #region Event routing
        /// <summary>
        /// All four events bubble, so a handler on any ancestor of the row receives them.
        /// </summary>
        public static readonly RoutedEvent CallStartedEvent = EventManager.RegisterRoutedEvent(
            "CallStarted", RoutingStrategy.Bubble, typeof(CallStartedHandler), typeof(ListUserControl));

        public static readonly RoutedEvent ChatStartedEvent = EventManager.RegisterRoutedEvent(
            "ChatStarted", RoutingStrategy.Bubble, typeof(ChatStartedHandler), typeof(ListUserControl));

        public static readonly RoutedEvent CallTransferEvent = EventManager.RegisterRoutedEvent(
            "CallTransfer", RoutingStrategy.Bubble, typeof(CallTransferHandler), typeof(ListUserControl));

        public static readonly RoutedEvent UserClickedEvent = EventManager.RegisterRoutedEvent(
            "UserClicked", RoutingStrategy.Bubble, typeof(UserClickedHandler), typeof(ListUserControl));

        /// <summary>
        /// The CLR properties of the same names below read and write private fields and raise
        /// PropertyChanged; they do not go through these registered values.
        /// </summary>
        public static readonly DependencyProperty CurrentCallProperty =
            DependencyProperty.Register("CurrentCall", typeof(CallViewModel), typeof(ListUserControl));

        public static readonly DependencyProperty DetailsHeightProperty = DependencyProperty.Register(
            "DetailsHeight", typeof(double), typeof(ListUserControl));

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof(bool), typeof(ListUserControl));
        #endregion

        /// <summary>
        /// The expanded height of <see cref="GrdDetails"/> when called from context menu.
        /// </summary>
        private const int EXPANDED_DETAIL_HEIGHT = 34;

        /// <summary>
        /// Valore della proprietà <see cref="DetailsHeight"/>:
        /// 0 - quando il mouse è fuori dal controllo.
        /// 34 - quando il mouse è passato sopra il controllo.
        /// </summary>
        private double _detailsHeight;



		/// <summary>
		/// Valore della proprietà <see cref="IsSelected"/>:
		/// true - quando il controllo è selezionato.
		/// false - quando il controllo non è selezionato.
		/// </summary>
		private bool _isSelected;

        private CallViewModel _currentCall;


		/// <summary>
        /// Costruttore della classe <see cref="ListUserControl"/>.
        /// </summary>
        public ListUserControl()
        {
            InitializeComponent();
        }

        #region proprietà

        /// <summary>
        /// Restituisce o imposta lo stato di selezione del controllo.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
                // DetailsHeight is announced as well because its getter depends on IsSelected:
                // selecting the row makes DetailsHeight read 34, whatever value was last stored.
                NotifyPropertyChanged("DetailsHeight");
            }
        }

        /// <summary>
        /// Restituisce o imposta l'altezza del pannello contenente il numero del chiamante.
        /// </summary>
        public double DetailsHeight
        {
            get
            {
                // Example: with _detailsHeight at 0, an unselected row reads 0 and a selected row
                // reads 34; storing a new value while the row is selected has no visible effect
                // until it is deselected.
                return IsSelected ? EXPANDED_DETAIL_HEIGHT : _detailsHeight;
            }
            set
            {
                _detailsHeight = value;
                NotifyPropertyChanged("DetailsHeight");
            }
        }

        public CallViewModel CurrentCall
        {
            get { return _currentCall; }
            set
            {
                _currentCall = value;
                NotifyPropertyChanged("CurrentCall");
            }
        }

        /// <summary>
        /// Notifica la modifica di una proprietà.
        /// </summary>
        /// <param name="info">Il nome della proprietà modificata.</param>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        private void StartChat(UserViewModel user)
        {
            // Callers pass DataContext as UserViewModel, so a row bound to anything else yields
            // null here and no event is raised.
            if (user == null) 
                return;
            ChatEventArgs chatEvent = new ChatEventArgs(ChatStartedEvent);
            chatEvent.Recipient = user;
            RaiseEvent(chatEvent);
        }

        private void StartCall(UserViewModel user)
        {
            if (user == null)
                return;
            CallEventArgs callEvent = new CallEventArgs(CallStartedEvent);
            callEvent.Recipient = user;
            // Call is left null, unlike the transfer event, which carries the dragged call.
            callEvent.Call = null;
            RaiseEvent(callEvent);
        }

        /// <summary>
        /// Builds the CallTransfer arguments from the dragged call, the number to reach,
        /// CallingMode.Other, and activeCtrl, which is true when Ctrl was held during the drop;
        /// OnDrop checks the call for null before calling this.
        /// </summary>
        private void RaiseTrasferEvent(CallViewModel call, string number, bool activeCtrl)
        {
            CallEventArgs transferEvent = new CallEventArgs(CallTransferEvent);
            transferEvent.Call = call;
            transferEvent.ExternalNumber = number;
            transferEvent.CallingMode = CallingMode.Other;
            transferEvent.ActiveCtrl = activeCtrl;

            RaiseEvent(transferEvent);
        }

        private void RaiseClickedEvent(UserViewModel user)
        {
            if (user == null)
                return;
            UserEventArgs clickedUser = new UserEventArgs(UserClickedEvent);
            clickedUser.User = user;

            RaiseEvent(clickedUser);
        }

        /// <summary>
        /// Notifica la modifica di una proprietà.
        /// </summary>
        /// <param name="propertyName">Il nome della proprietà modificata.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void GrdChatControls_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The area clicks and the ImageButton clicks below all lead into StartChat or
            // StartCall with the row's DataContext.
            UserViewModel user = DataContext as UserViewModel;
            StartChat(user);
        }

        private void GrdPhoneControls_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UserViewModel user = DataContext as UserViewModel;
            StartCall(user);
        }

        private void BtnChatStart_Click(object sender, RoutedEventArgs e)
        {
            UserViewModel user = DataContext as UserViewModel;
            ImageButton imgBtnChatStart = sender as ImageButton;
            // The click only proceeds when it came from an ImageButton; the user may still be
            // null, and StartChat checks for that.
            if (imgBtnChatStart != null)
            {
                StartChat(user);
            }
        }

        private void BtnCallStart_Click(object sender, RoutedEventArgs e)
        {
            UserViewModel user = DataContext as UserViewModel;
            ImageButton imgBtnCallStart = sender as ImageButton;
            if (imgBtnCallStart != null)
            {
                StartCall(user);
            }
        }

        /// <summary>
        /// Event handler of <see cref="ContextMenu"/> attached to every control in the user control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListUserControl_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Holds the details grid at least 34 high while a context menu is open; the closing
            // handler sets MinHeight back to 0 to remove that floor.
            GrdDetails.MinHeight = EXPANDED_DETAIL_HEIGHT;
        }

        /// <summary>
        /// Event handler of the closing of <see cref="ContextMenu"/> attached to every control in the user control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListUserControl_OnContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            GrdDetails.MinHeight = 0;
        }

        /// <summary>
        /// Event handler for the Loaded event.
        /// Adds handlers to know when context menus are being shown or hidden.
        /// This should help in preventing mouse moves from having effect
        /// because mouse leave events are being triggered when context menu are opened.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListUserControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                // Only descendants that have a ContextMenu at load time are hooked, so a menu
                // assigned later gets no opening or closing handlers.
                var children = element.FindChildren<FrameworkElement>();
                var elementsWithContextMenu = children.Where(u => u.ContextMenu != null).ToList();
                foreach (var frameworkElement in elementsWithContextMenu)
                {
                    frameworkElement.ContextMenuOpening += ListUserControl_OnContextMenuOpening;
                    frameworkElement.ContextMenuClosing += ListUserControl_OnContextMenuClosing;
                }
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // The effect starts at None, so anything other than a non-null "Call" payload is
            // refused. Holding Ctrl gives Copy, otherwise Move. Handled is set in every case.
            // Because this row accepts only "Call", a dragged "Contact" shows None over it.
            e.Effects = DragDropEffects.None;
            if (e.Data.GetDataPresent("Call"))
            {
                // The payload must be a CallViewModel; the direct cast throws for any other type
                // stored under "Call".
                CallViewModel call = (CallViewModel)e.Data.GetData("Call");
                if (call != null)
                {
                    if (e.KeyStates.HasFlag(DragDropKeyStates.ControlKey))
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.Move;
                    }
                }
            }
            e.Handled = true;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            if (e.Data.GetDataPresent("Call"))
            {
                CallViewModel call = (CallViewModel)e.Data.GetData("Call");
                if (call != null)
                {

                }
            }
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            if (e.Data.GetDataPresent("Call"))
            {
                CallViewModel call = (CallViewModel)e.Data.GetData("Call");
                // A drop needs both a call and a UserViewModel DataContext; otherwise it is only
                // marked handled.
                if (call != null && DataContext is UserViewModel)
                {
                    bool activeCtrl = false;
                    UserViewModel user = DataContext as UserViewModel;
                    // Ctrl held at drop time both picks the Copy effect and is passed on as
                    // activeCtrl.
                    if (e.KeyStates.HasFlag(DragDropKeyStates.ControlKey))
                    {
                        activeCtrl = true;
                        e.Effects = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.Move;
                    }

                    string confirmCall = "Trasferisci la chiamata a  " + user.FullName;
                    confirmCall += " ?";

                    // The modal box blocks until the user answers; only OK raises the transfer,
                    // and Cancel just ends the drop.
                    MessageBoxResult confirmTrans = MessageBox.Show(confirmCall,
                         "Trasferimento di chiamata", MessageBoxButton.OKCancel, MessageBoxImage.Question);

                    if (confirmTrans == MessageBoxResult.OK)
                    {
                        // PBX users are reached on ExtNum and others on PhoneNumber; for example,
                        // a PBX user who has both gets the extension.
                        string numberToDial = user.PhoneNumber;
                        if (user.IsPBX)
                        {
                            numberToDial = user.ExtNum;
                        }
                        RaiseTrasferEvent(call, numberToDial, activeCtrl);
                    }
                }
            }
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Any move with the left button down starts a drag. The payload is the row's
            // UserViewModel, or null when DataContext is something else. DoDragDrop does not
            // return until the drag ends.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DataObject dragData = new DataObject();
                dragData.SetData("Contact", DataContext as UserViewModel);
                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);

            // Copy is tested first, so an effect that carries both Copy and Move shows the cross
            // cursor.
            if (e.Effects.HasFlag(DragDropEffects.Copy))
            {
                Mouse.SetCursor(Cursors.Cross);
            }
            else
            if (e.Effects.HasFlag(DragDropEffects.Move))
            {
                Mouse.SetCursor(Cursors.Hand);
            }
            else
            {
                Mouse.SetCursor(Cursors.No);
            }
            e.Handled = true;
        }

        private void ListUserControl_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UserViewModel user = DataContext as UserViewModel;
            // Rows without a UserViewModel raise no UserClicked event.
            if (user != null)
            {
                RaiseClickedEvent(user);
            }
        }

        private void ListUserControl_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // to prevent doubleclick overlapping
            e.Handled = true;
        }
    }
}
