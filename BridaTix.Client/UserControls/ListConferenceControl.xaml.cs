/*
 * Code-behind for a conference list item that turns mouse clicks into a bubbling
 * ChatConferenceStarted routed event carrying the ConferenceViewModel taken from DataContext.
 * Setting IsSelected sends change notifications for both IsSelected and DetailsHeight, because
 * DetailsHeight reports a fixed expanded height while selected and the stored value otherwise. On
 * load, the control hooks context-menu opening and closing on every descendant that has a menu.
 * This keeps GrdDetails at the expanded minimum height while a menu is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BridaTix.Client.UserControls
{
    public partial class ListConferenceControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Height in device-independent units that DetailsHeight reports while selected, and that
        /// GrdDetails gets as its minimum height while a context menu is open.
        /// </summary>
        private const int EXPANDED_DETAIL_HEIGHT = 34;

        /// <summary>
        /// Registered with Bubble routing, so the event travels up from this control to any
        /// ancestor that attaches a handler.
        /// </summary>
        public static readonly RoutedEvent CallStartedEvent =
            EventManager.RegisterRoutedEvent(
                    "CallConferenceStarted", RoutingStrategy.Bubble,
                    typeof(RoutedEvents.CallStartedHandler), typeof(ListConferenceControl));

        /// <summary>
        /// Raised by StartChat and BtnChatStart_Click with a ChatEventArgs whose Conference is the
        /// item's view model.
        /// </summary>
        public static readonly RoutedEvent ChatStartedEvent =
            EventManager.RegisterRoutedEvent(
                    "ChatConferenceStarted", RoutingStrategy.Bubble,
                    typeof(RoutedEvents.ChatStartedHandler), typeof(ListConferenceControl));

        public static readonly DependencyProperty DetailsHeightProperty =
            DependencyProperty.Register("DetailsHeight", typeof(Double), typeof(ListConferenceControl));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(Boolean), typeof(ListConferenceControl));

        /// <summary>
        /// Used by DetailsHeight only when the control is not selected.
        /// </summary>
        private double _detailsHeight;
        private bool _isSelected;

        public ListConferenceControl()
        {
            InitializeComponent();
        }

        public event RoutedEvents.CallStartedHandler CallConferenceStarted
        {
            add { AddHandler(CallStartedEvent, value); }
            remove { RemoveHandler(CallStartedEvent, value); }
        }

        public event RoutedEvents.ChatStartedHandler ChatConferenceStarted
        {
            add { AddHandler(ChatStartedEvent, value); }
            remove { RemoveHandler(ChatStartedEvent, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
                // DetailsHeight depends on IsSelected, so bindings to it must also be told to
                // re-read.
                NotifyPropertyChanged("DetailsHeight");
            }
        }

        public double DetailsHeight
        {
            get
            {
                // Example: while IsSelected is true this yields 34 whatever was set; after
                // deselecting, the last value assigned through the setter returns, or 0 if none
                // was ever set.
                if (IsSelected)
                    return EXPANDED_DETAIL_HEIGHT;

                return _detailsHeight;
            }
            set
            {
                // While selected, the stored value is kept but hidden behind the expanded height.
                _detailsHeight = value;
                NotifyPropertyChanged("DetailsHeight");
            }
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raises PropertyChanged for the named property; with no subscribers, the null check makes
        /// it a no-op.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        /// <summary>
        /// A click on the control body resolves to starting a chat; null conferences are ignored
        /// here and again in StartChat.
        /// </summary>
        private void RaiseClickedEvent(ViewModels.ConferenceViewModel conference)
        {
            if (conference != null)
                StartChat(conference);
        }

        private void StartChat(ViewModels.ConferenceViewModel conference)
        {
            if (conference != null)
            {
                // The args carry the routed event identity, which RaiseEvent uses to reach
                // ChatConferenceStarted handlers.
                ChatEventArgs newEventArgs = new ChatEventArgs(ChatStartedEvent);
                newEventArgs.Conference = conference;
                RaiseEvent(newEventArgs);
            }
        }

        #region INotifyPropertyChanged members
        /// <summary>
        /// Same behaviour as NotifyPropertyChanged; the setters in this class call
        /// NotifyPropertyChanged.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Interface Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        private void GrdChatControls_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The as-cast yields null when DataContext is not a ConferenceViewModel, and StartChat
            // then raises nothing.
            var viewModel = DataContext as ViewModels.ConferenceViewModel;
            StartChat(viewModel);
        }

        private void GrdPhoneControls_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var conference = DataContext as ViewModels.ConferenceViewModel;
        }

        private void BtnChatStart_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ViewModels.ConferenceViewModel;
            // Only a click coming from an ImageButton raises the event, and unlike StartChat, a
            // null view model is still sent as the Conference.
            if (sender is ImageButton)
            {
                ChatEventArgs newEventArgs = new ChatEventArgs(ChatStartedEvent);
                newEventArgs.Conference = viewModel;
                RaiseEvent(newEventArgs);
            }
        }

        private void BtnCallStart_Click(object sender, RoutedEventArgs e)
        {
            var conference = DataContext as ViewModels.ConferenceViewModel;
        }

        private void ListConferenceControl_OnContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            // Dropping the minimum lets the details row return to its bound height once the menu
            // closes.
            GrdDetails.MinHeight = 0;
        }

        private void ListConferenceControl_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Keeps the details row at its expanded height while the menu is shown, even when the
            // control is not selected.
            GrdDetails.MinHeight = EXPANDED_DETAIL_HEIGHT;
        }

        private void ListConferenceControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            var fe = sender as FrameworkElement;
            if (fe != null)
            {
                // Only descendants that already have a ContextMenu at load time get the handlers;
                // menus assigned later are not hooked.
                IEnumerable<FrameworkElement> els = TreeHelper.FindChildren<FrameworkElement>(fe);
                List<FrameworkElement> elsWithContextMenues = els.Where(u => u.ContextMenu != null).ToList();

                foreach (var el in elsWithContextMenues)
                {
                    el.ContextMenuOpening += ListConferenceControl_OnContextMenuOpening;
                    el.ContextMenuClosing += ListConferenceControl_OnContextMenuClosing;
                }
            }
        }

        private void ListConferenceControl_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Marking the double-click handled stops ancestor handlers from receiving it unless
            // they listen for handled events.
            e.Handled = true;
        }

        private void ListConferenceControl_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A left-button release anywhere on the control starts a chat for the bound
            // conference.
            var conference = DataContext as ViewModels.ConferenceViewModel;
            if (conference != null) RaiseClickedEvent(conference);
        }
    }
}
