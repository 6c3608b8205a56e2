/*
 * Code-behind for a WPF home menu panel. It switches which submenu is shown by setting
 * HomeViewStatus on the HomeViewModel held in DataContext, and it raises bubbling routed events so
 * an ancestor control can act on each press or save. Submenu buttons change the view status first
 * and then raise their event. Save and toggle handlers check their guard or input, raise their
 * event, and then return the view to Home. No handler here stores any setting. Two key handlers
 * filter keystrokes so only digits, editing keys and, for phone fields, a leading plus can be
 * typed.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridaTix.Common;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for HomeControl.xaml
    /// </summary>
    public partial class HomeControl : UserControl
    {
        // routed event
        public static readonly RoutedEvent TranfersPressedEvent = EventManager.RegisterRoutedEvent
            ("TranfersPressed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        /// <summary>
        /// Each routed event is registered the same way: the bubble strategy lets a handler on any
        /// ancestor element receive it, and the handler has the plain RoutedEventHandler signature
        /// with no extra payload.
        /// </summary>
        public static readonly RoutedEvent FollowMePressedEvent = EventManager.RegisterRoutedEvent
            ("FollowMePressed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent TwinPressedEvent = EventManager.RegisterRoutedEvent
            ("TwinPressed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent VoiceMailPressedEvent = EventManager.RegisterRoutedEvent
            ("VoiceMailPressed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent CallWaitingPressedEvent = EventManager.RegisterRoutedEvent
            ("CallWaitingPressed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent SMSPressedEvent = EventManager.RegisterRoutedEvent
            ("SMSPressed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent FollowMeSavedEvent = EventManager.RegisterRoutedEvent
            ("FollowMeSaved",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent TwinActiveStatusChangedEvent = EventManager.RegisterRoutedEvent
            ("TwinActiveStatusChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent TwinSavedEvent = EventManager.RegisterRoutedEvent
            ("TwinSaved",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent VoiceMailSavedEvent = EventManager.RegisterRoutedEvent
            ("VoiceMailSaved",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        public static readonly RoutedEvent CallWaitingActiveStatusChangedEvent = EventManager.RegisterRoutedEvent
            ("CallWaitingActiveStatusChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(HomeControl));

        /// <summary>
        /// These CLR event wrappers forward to AddHandler and RemoveHandler, so code subscriptions
        /// go through the routed event system and fire when this control calls RaiseEvent with the
        /// matching routed event.
        /// </summary>
        public event RoutedEventHandler TransfersPressed
        {
            add { AddHandler(TranfersPressedEvent, value); }
            remove { RemoveHandler(TranfersPressedEvent, value); }
        }

        public event RoutedEventHandler FollowMePressed
        {
            add { AddHandler(FollowMePressedEvent, value); }
            remove { RemoveHandler(FollowMePressedEvent, value); }
        }        

        public event RoutedEventHandler TwinPressed
        {
            add { AddHandler(TwinPressedEvent, value); }
            remove { RemoveHandler(TwinPressedEvent, value); }
        }

        public event RoutedEventHandler VoiceMailPressed
        {
            add { AddHandler(VoiceMailPressedEvent, value); }
            remove { RemoveHandler(VoiceMailPressedEvent, value); }
        }

        public event RoutedEventHandler CallWaitingPressed
        {
            add { AddHandler(CallWaitingPressedEvent, value); }
            remove { RemoveHandler(CallWaitingPressedEvent, value); }
        }

        public event RoutedEventHandler SMSPressed
        {
            add { AddHandler(SMSPressedEvent, value); }
            remove { RemoveHandler(SMSPressedEvent, value); }
        }

        public event RoutedEventHandler FollowMeSaved
        {
            add { AddHandler(FollowMeSavedEvent, value); }
            remove { RemoveHandler(FollowMeSavedEvent, value); }
        }

        public event RoutedEventHandler TwinActiveStatusChanged
        {
            add { AddHandler(TwinActiveStatusChangedEvent, value); }
            remove { RemoveHandler(TwinActiveStatusChangedEvent, value); }
        }

        public event RoutedEventHandler TwinSaved
        {
            add { AddHandler(TwinSavedEvent, value); }
            remove { RemoveHandler(TwinSavedEvent, value); }
        }

        public event RoutedEventHandler VoiceMailSaved
        {
            add { AddHandler(VoiceMailSavedEvent, value); }
            remove { RemoveHandler(VoiceMailSavedEvent, value); }
        }

        public event RoutedEventHandler CallWaitingActiveStatusChanged
        {
            add { AddHandler(CallWaitingActiveStatusChangedEvent, value); }
            remove { RemoveHandler(CallWaitingActiveStatusChangedEvent, value); }
        }

        public HomeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With a null DataContext this returns a new HomeViewModel on every call, so a status set
        /// through it changes nothing on screen and is lost. A DataContext of any other type makes
        /// the cast throw InvalidCastException.
        /// </summary>
        private HomeViewModel CurrentHome
        {
            get 
            {
                if (DataContext == null)
                    return new HomeViewModel() { HomeViewStatus = HomeViewStatus.Home };
                return ((HomeViewModel)DataContext);
            }
        }

        private bool IsNumberKey(Key inKey)
        {
            // This depends on D0–D9 and NumPad0–NumPad9 being contiguous ranges in the Key enum.
            // For example, Key.D5 passes the first test, Key.NumPad3 passes the second, and Key.A
            // fails both and returns false.
            if (inKey < Key.D0 || inKey > Key.D9)
                if (inKey < Key.NumPad0 || inKey > Key.NumPad9)
                    return false;
            return true;
        }

        private bool IsDelOrBackspace(Key inKey)
        {
            return (inKey == Key.Delete || inKey == Key.Back);
        }

        private void SwitchToHome()
        {
            // Display Default/Home menu view again
            CurrentHome.HomeViewStatus = HomeViewStatus.Home;
        }

        /// <summary>
        /// The text is trimmed and must be at least 7 characters long; its content is not checked.
        /// For example, "  123456 " trims to 6 characters, so a message box is shown and false is
        /// returned. A false result leaves the Twin menu open.
        /// </summary>
        private bool ValidateTwinNumber()
        {
            if (TwinNum.Text.Trim().Length < 7)
            {
                MessageBox.Show("Inserire un numero di cellulare", "cydeNia", MessageBoxButton.OK, MessageBoxImage.Information);

                return false;
            }

            return true;
        }

        private bool ValidateEmailAddress()
        {
            if (!Regex.IsMatch(VMemail.Text, "^[a-zA-Z][\\w\\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\\w\\.-]*[a-zA-Z0-9]\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$"))
            {
                MessageBox.Show("Inserire un email valido", "cydeNia", MessageBoxButton.OK, MessageBoxImage.Information);

                return false;
            }

            return true;
        }

        private void BtnHomeStatus_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the main menu without raising any event, so ancestors are not told about
            // it.
            SwitchToHome();
        }

        private void BtnFollowMe_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Display FollowMe menu 
            CurrentHome.HomeViewStatus = HomeViewStatus.FollowMe;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.FollowMePressedEvent);
            // The event is raised after the status change, so ancestor handlers already see the
            // view model in the FollowMe state.
            RaiseEvent(routedEventArgs);
        }

        private void BtnTransfers_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.TranfersPressedEvent);
            // Only the event is raised; the view status is left as it is, so the menu shown does
            // not change.
            RaiseEvent(routedEventArgs);
        }

        private void BtnCallWaiting_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Display Waiting menu
            CurrentHome.HomeViewStatus = HomeViewStatus.CallWaiting;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.CallWaitingPressedEvent);
            // As with the other submenu buttons, listeners see the CallWaiting status already set
            // when this event reaches them.
            RaiseEvent(routedEventArgs);
        }

        private void BtnSMS_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Display SMS menu
            CurrentHome.HomeViewStatus = HomeViewStatus.Sms;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.SMSPressedEvent);
            // Listeners see the Sms status already set.
            RaiseEvent(routedEventArgs);
        }

        private void BtnVoiceMail_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Display VoiceMail menu
            CurrentHome.HomeViewStatus = HomeViewStatus.VoiceMail;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.VoiceMailPressedEvent);
            // Listeners see the VoiceMail status already set.
            RaiseEvent(routedEventArgs);
        }

        private void BtnTwin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Display Twin menu
            CurrentHome.HomeViewStatus = HomeViewStatus.Twin;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.TwinPressedEvent);
            // Listeners see the Twin status already set.
            RaiseEvent(routedEventArgs);
        }

        #region Follow Me

        private void FollowMeSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.FollowMeSavedEvent);
            // RaiseEvent runs its handlers synchronously, so ancestors handle the save while the
            // status is still FollowMe, and the view returns to Home only afterwards.
            RaiseEvent(routedEventArgs);            

            // Display Default/Home menu view again
            SwitchToHome();

        }

        private void FollowMeActiveDisactive_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Display Default/Home menu view again
            SwitchToHome();


            // Notify parent control that this button has been pressed.
            // NOTA: volutamente lo stesso evento della pressione sul pulsante inoltro di chiamata
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.TranfersPressedEvent);
            // This order is the reverse of the save handler: the status is already Home when
            // listeners run. Because TranfersPressedEvent is reused, a listener cannot tell this
            // click apart from the Transfers button.
            RaiseEvent(routedEventArgs);
        }

        #endregion

        #region Twin

        private void TwinDisActive_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set Twin Disactive
            if (!CurrentHome.TwinIsActive)
                return;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.TwinActiveStatusChangedEvent);            
            // The same event signals both activation and deactivation and carries no data, so a
            // listener can only learn the direction from TwinIsActive on the view model.
            RaiseEvent(routedEventArgs);

            // Display Default/Home menu view again
            SwitchToHome();            
        }

        private void TwinActive_Click(object sender, System.Windows.RoutedEventArgs e)
        {            
            // Set Twin Active
            if (CurrentHome.TwinIsActive)
                return;

            // Only activation checks the number; deactivation does not need a valid number.
            if (!ValidateTwinNumber())
                return;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.TwinActiveStatusChangedEvent);
            RaiseEvent(routedEventArgs);

            // Display Default/Home menu view again
            SwitchToHome();

        }

        private void TwinSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Saving checks the number whether or not Twin is active, and an invalid number keeps
            // the user on the Twin menu.
            if (!ValidateTwinNumber())
                return;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.TwinSavedEvent);
            RaiseEvent(routedEventArgs);

            // Display Default/Home menu view again
            SwitchToHome();
        }

        #endregion

        #region Voice Mail

        // NOTA: metodo per cliccare su OK dalle impostazioni del Voice Mail
        // è stato aggiunto anche il controllo sulla struttura dell'email
        private void VMSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A failed check has already shown its message, so returning here leaves the VoiceMail
            // menu open and raises no event.
            if (!ValidateEmailAddress())
            return;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.VoiceMailSavedEvent);
            RaiseEvent(routedEventArgs);

            // Display Default/Home menu view again
            SwitchToHome();
        }

        #endregion

        #region Call Waiting

        private void CallWDisActive_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set Call Waiting Disactive     
            if (!CurrentHome.CallWaitingIsActive)
                return;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.CallWaitingActiveStatusChangedEvent);
            // As with Twin, one event covers both directions, so listeners read
            // CallWaitingIsActive to know which change was asked for.
            RaiseEvent(routedEventArgs);

            // Display Default/Home menu view again
            SwitchToHome();
        }

        private void CallWActive_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set Call Waiting Active
            if (CurrentHome.CallWaitingIsActive)
                return;

            // Notify parent control that this button has been pressed.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(HomeControl.CallWaitingActiveStatusChangedEvent);
            RaiseEvent(routedEventArgs);

            // Display Default/Home menu view again
            SwitchToHome();
        }

        #endregion

        #region Event Handlers

        private void ValidateTelephoneNumberInserted(object sender, KeyEventArgs e)
        {
            // The sender is cast to TextBox, so this handler works only when it is attached to a
            // TextBox.
            TextBox textBox = (TextBox)sender;
            // A plus key is blocked once the box holds any text, so "+" can only be the first
            // character. For example, in an empty box "+" is accepted, but after typing "39" it is
            // swallowed.
            if ((e.Key == Key.OemPlus || e.Key == Key.Add) && textBox.Text.Length > 0)
            {
                e.Handled = true;
                return;
            }
            // Setting Handled to true stops the key from reaching the box. Every key outside
            // digits, Delete, Backspace and the two plus keys is blocked, including Tab and the
            // arrow keys.
            e.Handled = !(IsNumberKey(e.Key) || IsDelOrBackspace(e.Key) || e.Key == Key.Add || e.Key == Key.OemPlus);
        }

        private void ValidateNumberOnlyInserted(object sender, KeyEventArgs e)
        {
            // This is the same filter without any plus key, so only digits from either key row,
            // Delete and Backspace get through.
            e.Handled = !(IsNumberKey(e.Key) || IsDelOrBackspace(e.Key));
        }

        #endregion
    }
}
