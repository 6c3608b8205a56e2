/*
 * Shows an incoming contact invitation from one user and sends back the user's answer. SetData
 * must run before any answer button is pressed, because each answer handler reads the stored
 * owner's CTIUserID. Agree, Deny and BlackList each pass a different InvitationStatus to
 * Core.SendContactInvitationAgreement, set DialogResult to true and close the window. Cancel sends
 * nothing and returns false. Dragging the border with the left button moves the window.
 */
using System.Windows;
using System.Windows.Input;
using BridaTix.Common.ViewModels;
using BridaTix.Common.Enums;

namespace BridaTix.Client
{
    /// <summary>
    /// Interaction logic for InvitationNotificationWindow.xaml
    /// </summary>
    public partial class InvitationNotificationWindow : BridaTixWindow
    {
        #region [Fields]

        /// <summary>
        /// The inviting user, stored by SetData and read by every answer handler; it stays null
        /// until SetData is called.
        /// </summary>
        private UserViewModel _owner;
        
        #endregion

        #region [Constructors]

        /// <summary>Initializes a new instance of the <see cref="InvitationNotificationWindow"/> class.</summary>
        public InvitationNotificationWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region [Public methods]

        /// <summary>Sets the data.</summary>
        /// <param name="owner">The owner.</param>
        public void SetData(UserViewModel owner)
        {
            _owner = owner;

            // The label reads first name, last name, then the CTI user ID in brackets, e.g. "Ann
            // Lee (42)".
            LblMessage.Content = string.Format("{0} {1} ({2})", _owner.FirstName, _owner.LastName, _owner.CTIUserID);

        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void BtnCancel_click(object sender, RoutedEventArgs e)
        {
            // False marks a dismissal with no answer sent, unlike the three answer buttons, which
            // return true.
            this.DialogResult = false;
            Close();
        }

        private void BtnAgree_click(object sender, RoutedEventArgs e)
        {
            Core.SendContactInvitationAgreement(_owner.CTIUserID, InvitationStatus.Confirmed);
            this.DialogResult = true;
            Close();
        }

        private void BtnDeny_click(object sender, RoutedEventArgs e)
        {
            Core.SendContactInvitationAgreement(_owner.CTIUserID, InvitationStatus.Denied);
            this.DialogResult = true;
            Close();
        }

        private void BtnBlackList_click(object sender, RoutedEventArgs e)
        {
            Core.SendContactInvitationAgreement(_owner.CTIUserID, InvitationStatus.BlackListed);
            this.DialogResult = true;
            Close();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called only for the left button, since WPF's DragMove requires the left
            // mouse button to be down.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();            
        }
    }
}
