/*
 * Displays one call-history row and turns it into a request to place a call. When the call button
 * is clicked, it builds a UserViewModel from the row's CallHistoryItemViewModel DataContext and
 * raises the bubbling CallStarted routed event, so an ancestor element can start the call. It also
 * declares a FaxOpened event and its delegate type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BridaTix.Common.Enums;
using BridaTix.Common.ViewModels;


namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Signature used by the FaxOpened event declared below.
    /// </summary>
    public delegate void FaxOpenedHandler(object sender, EventArgs e);

    /// <summary>
    /// Interaction logic for CallHistoryItemView.xaml
    /// </summary>
    public partial class CallHistoryItemView : UserControl
    {
        public event FaxOpenedHandler FaxOpened;

        /// <summary>
        /// Registered with bubbling routing, so a handler attached to any ancestor receives
        /// CallStarted raised from a row.
        /// </summary>
        public static readonly RoutedEvent
            CallStartedEvent = EventManager.RegisterRoutedEvent("CallStarted",
                                                           RoutingStrategy.Bubble, typeof(RoutedEvents.CallStartedHandler),
                                                           typeof(CallHistoryItemView));

        /// <summary>
        /// Wraps the routed event so subscribers can use += and -=, which go through AddHandler and
        /// RemoveHandler.
        /// </summary>
        public event RoutedEvents.CallStartedHandler CallStarted
        {
            add
            {
                AddHandler(CallStartedEvent, value);
            }

            remove
            {
                RemoveHandler(CallStartedEvent, value);
            }
        }

        public CallHistoryItemView()
        {
            InitializeComponent();
        }

        private void BtnCallStart_Click(object sender, RoutedEventArgs e)
        {
            // The handler requires the DataContext to be a CallHistoryItemViewModel.
            CallHistoryItemViewModel cvm = (this.DataContext as CallHistoryItemViewModel);

            UserViewModel uvm = new UserViewModel();

            uvm.PhoneNumber = cvm.Number;
            // With no recorded recipient name, the number doubles as the display name, e.g. a
            // number "5551234" with an empty name shows "5551234".
            if(String.IsNullOrEmpty(cvm.RecipientName))
                uvm.FullName = cvm.Number;
            else
                uvm.FullName = cvm.RecipientName;

            // Only an ImageButton sender leads to a call.
            if (sender is ImageButton)
            {
                StartCall(uvm);
            }
        }


        private void StartCall(UserViewModel user)
        {
            if (user is UserViewModel)
            {
                CallEventArgs args = new CallEventArgs(CallStartedEvent);
                args.Recipient = user as UserViewModel;
                // Only the recipient is supplied, and Call is left null.
                args.Call = null;
                RaiseEvent(args);
            }
        }
    }


}
