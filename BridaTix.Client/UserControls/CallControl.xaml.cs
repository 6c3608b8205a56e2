/*
 * Shows one call, bound through its DataContext to a CallViewModel, and turns button clicks into
 * bubbling routed events (transfer, close, park, unpark) that carry the call, so an ancestor
 * element does the telephony work. Moving the mouse with the left button held starts a drag whose
 * payload is the call, and the feedback handler picks the cursor from the effects the target
 * allows. A hidden transfer panel collects a target number, with key input limited to digits, one
 * leading plus and deletion. Its attended and blind buttons ask for confirmation before raising
 * the transfer event with the matching type.
 */
using BridaTix.Client.RoutedEvents;
using BridaTix.Client.ViewModels;
using BridaTix.Common.Enums;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for CallControl.xaml
    /// </summary>
    public partial class CallControl : UserControl
    {
        #region Local declarations

        private Cursor _customCursor;

        #endregion Local declarations

        #region Constructor

        public CallControl()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Null whenever the DataContext is not a CallViewModel; the follow-me and transfer
        /// handlers test for that before using it.
        /// </summary>
        private CallViewModel CurrentCall => DataContext as CallViewModel;

        #endregion Properties

        #region Methods

        /// <summary>
        /// True for top-row digits and numeric-pad digits, relying on D0..D9 and NumPad0..NumPad9
        /// being contiguous in the Key enum; Key.D5 passes, Key.A falls outside both ranges.
        /// </summary>
        private bool IsNumberKey(Key inKey)
        {
            if ((inKey < Key.D0 || inKey > Key.D9) && (inKey < Key.NumPad0 || inKey > Key.NumPad9))
            {
                return false;
            }
            return true;
        }
        private bool IsDelOrBackspace(Key inKey) => (inKey == Key.Delete || inKey == Key.Back);

        #endregion Methods

        #region Events

        /// <summary>
        /// Bubbling routing lets any ancestor handle transfers from every CallControl with one
        /// handler; the CLR event below only wraps AddHandler and RemoveHandler.
        /// </summary>
        public static readonly RoutedEvent CallTransferEvent = EventManager.RegisterRoutedEvent("CallTransfer", RoutingStrategy.Bubble, typeof(CallTransferHandler), typeof(CallControl));

        public event CallTransferHandler CallTransfer
        {
            add { AddHandler(CallTransferEvent, value); }
            remove { RemoveHandler(CallTransferEvent, value); }
        }

        /// <summary>
        /// Raised by the close button with the call and its recipient in the args.
        /// </summary>
        public static readonly RoutedEvent CallClosedEvent = EventManager.RegisterRoutedEvent("CallClosed", RoutingStrategy.Bubble, typeof(CallEndedHandler), typeof(CallControl));

        public event CallEndedHandler CallClosed
        {
            add { AddHandler(CallClosedEvent, value); }
            remove { RemoveHandler(CallClosedEvent, value); }
        }

        /// <summary>
        /// Park and unpark are separate events, but both are raised from the hold button, chosen by
        /// the call's current status.
        /// </summary>
        public static readonly RoutedEvent CallParkedEvent = EventManager.RegisterRoutedEvent("CallParked", RoutingStrategy.Bubble, typeof(CallParkedHandler), typeof(CallControl));

        public event CallParkedHandler CallParked
        {
            add { AddHandler(CallParkedEvent, value); }
            remove { RemoveHandler(CallParkedEvent, value); }
        }

        public static readonly RoutedEvent CallUnParkedEvent = EventManager.RegisterRoutedEvent("CallUnParked", RoutingStrategy.Bubble, typeof(CallUnParkedHandler), typeof(CallControl));

        public event CallUnParkedHandler CallUnParked
        {
            add { AddHandler(CallUnParkedEvent, value); }
            remove { RemoveHandler(CallUnParkedEvent, value); }
        }

        #endregion Events
        #region Form events
        /// <summary>
        /// Runs on every move while the left button is down, so a drag starts as soon as the
        /// pointer moves after a press; the CallViewModel is stored under the "Call" format key,
        /// and DoDragDrop does not return until the drop ends.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var data = new DataObject();
                data.SetData("Call", CurrentCall);
                DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }


        /// <summary>
        /// Copy is tested before Move, so a target that accepts both shows the cross cursor, and a
        /// target accepting neither shows the No cursor.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);

            if (e.Effects.HasFlag(DragDropEffects.Copy))
            {
                Mouse.SetCursor(Cursors.Cross);
            }
            else if (e.Effects.HasFlag(DragDropEffects.Move))
            {
                Mouse.SetCursor(Cursors.Hand);
            }
            else
            {
                Mouse.SetCursor(Cursors.No);
            }
            e.Handled = true;
        }
    
        #endregion
        #region Control events

        private void BtnHold_Click(object sender, RoutedEventArgs e)
        {
            var theCall = this.CurrentCall;
            // Acts only when the call has both a MAC address and a channel; a ringing or dialing
            // call is parked, a parked call is unparked, and any other status does nothing.
            if (theCall.MacAddress != "" && theCall.MyChannel != "")
            {
                if (theCall.Status == CallStatus.Ringing || theCall.Status == CallStatus.Dialing)
                {
                    CallEventArgs parkevent = new CallEventArgs(CallParkedEvent);
                    parkevent.Call = theCall;
                    RaiseEvent(parkevent);
                }

                if (theCall.Status == CallStatus.Parked)
                {
                    CallEventArgs parkevent = new CallEventArgs(CallUnParkedEvent);
                    parkevent.Call = theCall;
                    RaiseEvent(parkevent);
                }
            }
        }

        private void BtnCloseCall_Click(object sender, RoutedEventArgs e)
        {
            var theCall = this.CurrentCall;
            // Same MAC address and channel requirement as hold; unlike the transfers, closing asks
            // for no confirmation.
            if (theCall.MacAddress != "" && theCall.MyChannel != "")
            {
                CallEventArgs callevent = new CallEventArgs(CallClosedEvent);
                callevent.Call = theCall;
                callevent.Recipient = theCall.Recipient;

                this.RaiseEvent(callevent);
            }
        }

        /// <summary>
        /// Follow-me transfer: after a Yes/No prompt, sends the call to CallSettings.FollowMeNum
        /// and sets no TransferType, unlike the attended and blind transfers.
        /// </summary>
        private void BtnFollowMe_Click(object sender, RoutedEventArgs e)
        {
            var theCall = this.CurrentCall;
            if (theCall != null)
            {
                MessageBoxResult result = MessageBox.Show("Trasferisco la chiamata ?", "Trasferimento di chiamata", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    CallEventArgs callevent = new CallEventArgs(CallTransferEvent);
                    callevent.Call = theCall;
                    callevent.Recipient = theCall.Recipient;
                    callevent.ExternalNumber = this.CurrentCall.CallSettings.FollowMeNum;

                    this.RaiseEvent(callevent);                }
            }
        }

        #endregion Control events

        #region UI Transfer functions
        private void BtnTransfers_Click(object sender, RoutedEventArgs e)
        {
            TransferPanel.Visibility = Visibility.Visible;
        }

        private void TrasfExit_Click(object sender, RoutedEventArgs e)
        {
            // Hidden rather than Collapsed, so the panel keeps its layout space.
            TransferPanel.Visibility = Visibility.Hidden;
        }

        private void TrasfAttended_Click(object sender, RoutedEventArgs e)
        {
            var theCall = this.CurrentCall;
            // The trimmed number must have at least three characters: "12" is ignored, "123" leads
            // to the OK/Cancel prompt.
            if (theCall != null && TransferNum.Text.Trim().Length>2)
            {
                MessageBoxResult result = MessageBox.Show("Trasferisco la chiamata con annuncio a "+ TransferNum.Text.Trim() + " ?", "Trasferimento di chiamata", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.OK)
                {
                    CallEventArgs callevent = new CallEventArgs(CallTransferEvent);
                    callevent.Call = theCall;
                    callevent.Recipient = theCall.Recipient;
                    callevent.ExternalNumber = TransferNum.Text.Trim();
                    callevent.TransferType = "attended";
                    // The panel is closed before raising, so it is already hidden when the
                    // handlers run.
                    TransferPanel.Visibility = Visibility.Hidden;
                    this.RaiseEvent(callevent);
                }
            }
        }
        /// <summary>
        /// Same flow as the attended transfer; only the prompt text and the "blind" TransferType
        /// differ.
        /// </summary>
        private void TrasfBlind_Click(object sender, RoutedEventArgs e)
        {
            var theCall = this.CurrentCall;
            if (theCall != null && TransferNum.Text.Trim().Length > 2)
            {
                MessageBoxResult result = MessageBox.Show("Trasferisco la chiamata in modo diretto a " + TransferNum.Text.Trim() + " ?", "Trasferimento di chiamata", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.OK)
                {
                    CallEventArgs callevent = new CallEventArgs(CallTransferEvent);
                    callevent.Call = theCall;
                    callevent.Recipient = theCall.Recipient;
                    callevent.ExternalNumber = TransferNum.Text.Trim();
                    callevent.TransferType = "blind";
                    TransferPanel.Visibility = Visibility.Hidden;

                    this.RaiseEvent(callevent);
                }
            }
        }
        /// <summary>
        /// Key filter for the transfer number box; setting Handled drops the key.
        /// </summary>
        private void TelephoneNumberOnly(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            //a "+" is only accepted as the first character
            if (e.Key == Key.Add || e.Key == Key.OemPlus)
            {
                // Refuses a plus once any text exists, going by text length rather than caret
                // position: "+39" can be typed but "3+9" cannot, and neither can a plus placed
                // before existing digits.
                if (tb.Text.Length > 0)
                {
                    e.Handled = true;
                }
            }
            else
            {
                // Every other key passes only if it is a digit, Delete or Backspace, so letters,
                // arrows, Tab and Home are all swallowed.
                e.Handled = (!IsNumberKey(e.Key) && !IsDelOrBackspace(e.Key) && e.Key != Key.Add && e.Key != Key.OemPlus);
            }
        }
        #endregion UI Transfer functions

    }
}
