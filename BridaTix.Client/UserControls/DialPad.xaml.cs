/*
 * Dial pad control that collects a phone number in TxtDialedNumber from on-screen digit borders or
 * from filtered keyboard input. Each edit is inserted or removed at the caret. The call button is
 * re-enabled only while the trimmed text has at least three characters. A call wraps the number in
 * a UserViewModel inside a CallViewModel and raises the bubbling CallStarted routed event for
 * ancestors to handle. On layout updates the control takes keyboard focus once, when the shared
 * FocusHolder asks for one of four targets.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridaTix.Client.RoutedEvents;
using BridaTix.Client.ViewModels;
using BridaTix.Common.ViewModels;

namespace BridaTix.Client.UserControls
{
    public partial class DialPad : INotifyPropertyChanged
    {
        #region Declarations

        /// <summary>
        /// Registered without metadata, so it starts as null; DeleteLastDigit checks it before
        /// editing the text box.
        /// </summary>
        public static readonly DependencyProperty DialNumberProperty =
            DependencyProperty.Register("DialNumber", typeof(string), typeof(DialPad));

        /// <summary>
        /// Bubble routing lets any ancestor element handle a started call; ExecuteCall raises it
        /// with CallEventArgs.
        /// </summary>
        public static readonly RoutedEvent CallStartedEvent =
            EventManager.RegisterRoutedEvent("CallStarted", RoutingStrategy.Bubble, typeof(CallStartedHandler), typeof(DialPad));

        #endregion

        #region C'tor

        public DialPad()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Public Properties / Event

        public string DialNumber
        {
            set { SetValue(DialNumberProperty, value); }
            get { return (string)GetValue(DialNumberProperty); }
        }

        /// <summary>
        /// Reports whether the inner text box has focus, not the control itself.
        /// </summary>
        public bool IsFocused
        {
            get { return TxtDialedNumber.IsFocused; }
        }

        /// <summary>
        /// The CLR event forwards to the routed-event system, so handlers attached here and
        /// handlers attached on ancestors both see the same event.
        /// </summary>
        public event CallStartedHandler CallStarted
        {
            add { AddHandler(CallStartedEvent, value); }
            remove { RemoveHandler(CallStartedEvent, value); }
        }

        #endregion

        #region Event Handlers

        private void BtnDigit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var button = sender as Border;
            if (button != null)
            {
                // The character comes from the border's name suffix. For example, BtnDigit7 gives
                // "7". The letters H and A are then mapped to "#" and "*".
                string pressed = button.Name.Replace("BtnDigit", "");

                switch (pressed)
                {
                    case "H":
                        pressed = "#";
                        break;
                    case "A":
                        pressed = "*";
                        break;
                }

                this.ExecutePressButton(pressed);

                BtnCall.IsEnabled = this.TestNumberOK();
            }
        }

        private void BtnCall_OnClick(object sender, RoutedEventArgs e)
        {
            this.ExecuteCall();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            this.DeleteLastDigit();
        }

        #endregion

        #region Property Event

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region Key Handling

        /// <summary>
        /// Setting Handled to true swallows the key before the text box sees it, and false lets it
        /// through. Keys pressed with Alt as the only modifier skip the filter entirely, and Alt
        /// combinations report the real key in SystemKey.
        /// </summary>
        private void TxtDialedNumber_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers != ModifierKeys.Alt)
            {
                Key unicode = e.Key == Key.System ? e.SystemKey : e.Key;

                switch (unicode)
                {
                    case Key.D0:
                    case Key.D1:
                    case Key.D2:
                    case Key.D3:
                    case Key.D4:
                    case Key.D5:
                    case Key.D6:
                    case Key.D7:
                    case Key.D8:
                    case Key.D9:
                    case Key.NumPad0:
                    case Key.NumPad1:
                    case Key.NumPad2:
                    case Key.NumPad3:
                    case Key.NumPad4:
                    case Key.NumPad5:
                    case Key.NumPad6:
                    case Key.NumPad7:
                    case Key.NumPad8:
                    case Key.NumPad9:
                    case Key.Multiply:
                    case Key.Add:
                        e.Handled = false;
                        break;
                    case Key.Oem7:
                        // Passes only when both Ctrl and Alt are held, which is how Windows
                        // reports AltGr.
                        if (Keyboard.Modifiers == (ModifierKeys.Alt | ModifierKeys.Control))
                        {
                            e.Handled = false;
                        }
                        else
                        {
                            e.Handled = true;
                        }
                        break;
                    case Key.OemPlus:
                        e.Handled = false;
                        break;
                    case Key.Left:
                    case Key.Up:
                    case Key.Right:
                    case Key.Down:
                    case Key.Back:
                    case Key.Cancel:
                        e.Handled = false;
                        break;
                    case Key.Delete:
                    case Key.Select:
                    case Key.Insert:
                    case Key.Execute:
                    case Key.Print:
                    case Key.Snapshot:
                    case Key.Help:
                        e.Handled = true;
                        break;
                    // Enter starts a call when the number is long enough and is still passed on to
                    // the text box.
                    case Key.Return:
                        if (this.TestNumberOK()) this.ExecuteCall();
                        e.Handled = false;
                        break;
                    default:
                        e.Handled = true;
                        break;
                }

                BtnCall.IsEnabled = this.TestNumberOK();
            }
        }

        /// <summary>
        /// LayoutUpdated fires often, so FocusHolder.Done makes the focus move happen once per
        /// request. Targets not listed leave Done unset for other handlers.
        /// </summary>
        private void UserControl_LayoutUpdated(object sender, EventArgs e)
        {
            if (!FocusHolder.Done)
            {
                switch (FocusHolder.Target)
                {
                    case FocusTarget.DialPad:
                    case FocusTarget.SearchContact:
                    case FocusTarget.SearchFax:
                    case FocusTarget.SearchAddressBook:
                        this.TxtDialedNumber.Focus();
                        FocusHolder.Done = true;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// If the text is "12" with the caret at 1 and "5" is pressed, the text becomes "152" with
        /// the caret at 2. Focus returns to the text box so typing can continue.
        /// </summary>
        private void ExecutePressButton(string pressed)
        {
            int caretIndex = TxtDialedNumber.CaretIndex;
            TxtDialedNumber.Text = TxtDialedNumber.Text.Insert(caretIndex, pressed);
            this.TxtDialedNumber.CaretIndex = caretIndex + 1;
            this.TxtDialedNumber.Focus();
        }

        /// <summary>
        /// This works like backspace at the caret, not at the end of the text. "152" with the caret
        /// at 2 becomes "12" with the caret at 1. Nothing happens when the caret is at 0.
        /// </summary>
        private void DeleteLastDigit()
        {
            if (!string.IsNullOrEmpty(DialNumber))
            {
                int caretIndex = TxtDialedNumber.CaretIndex;
                if (caretIndex > 0)
                {
                    caretIndex--;
                    TxtDialedNumber.Text = TxtDialedNumber.Text.Remove(caretIndex, 1);
                    this.TxtDialedNumber.CaretIndex = caretIndex;
                    this.TxtDialedNumber.Focus();
                }
            }
        }

        /// <summary>
        /// Only the length is checked, so "*#1" passes while " 12 " fails.
        /// </summary>
        private bool TestNumberOK()
        {
            string number = TxtDialedNumber.Text.Trim();
            return number.Length >= 3;
        }

        private void ExecuteCall()
        {
            string number = TxtDialedNumber.Text.Trim();

            // The same three-character rule as TestNumberOK applies here, so both the button and
            // the Enter key honour it.
            if (number.Length < 3)
            {
                // Zu wenig Stellen
                return;
            }

            CallEventArgs e = new CallEventArgs(CallStartedEvent);

            // The trimmed number serves as both the display name and the phone number of the
            // recipient.
            var user = new UserViewModel();
            user.FullName = number;
            user.PhoneNumber = number;

            e.Call = new CallViewModel("");

            e.Call.Recipient = user;

            this.RaiseEvent(e);
        }

        #endregion
    }
}
