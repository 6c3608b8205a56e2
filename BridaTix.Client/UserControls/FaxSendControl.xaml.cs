/*
 * Collects a fax (sender, recipient number, optional text, optional attachment) and hands it to an
 * ancestor through the bubbling FaxSent routed event instead of sending it itself. BindSenders
 * must be called first to fill the sender list, using Email as both display text and value. Send
 * checks the inputs, builds a FaxSendEventArgs, clears the form and raises the event; Cancel only
 * clears the form.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridaTix.Client.RoutedEvents;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client.UserControls
{
    public partial class FaxSendControl : UserControl
    {
        public event FaxSendHandler FaxSent
        {
            add
            {
                AddHandler(FaxSentEvent, value);
            }
            remove
            {
                RemoveHandler(FaxSentEvent, value);
            }
        }

        /// <summary>
        /// Bubble routing lets a containing element handle FaxSent on itself, with no reference to
        /// this control.
        /// </summary>
        public static readonly RoutedEvent FaxSentEvent = EventManager.RegisterRoutedEvent(
            "FaxSent",
            RoutingStrategy.Bubble,
            typeof (FaxSendHandler),
            typeof (FaxSendControl)
            );

        public FaxSendControl()
        {
            InitializeComponent();
        }

        private void BtnCancelSend_Click(object sender, RoutedEventArgs e)
        {
            ResetForm();
        }

        private void BtnSend_Click(object sender, RoutedEventArgs e)
        {
            // Either message text or an attached file is enough; sending is refused only when both
            // are empty.
            if(string.IsNullOrEmpty(TxtMessage.Text) && string.IsNullOrEmpty(FslSelectFaxDoc.FileName))
            {
                MessageBox.Show("Se non ci sono allegati almeno il campo testo deve essere compilato", "Fax non inviabile", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (string.IsNullOrEmpty(TxtRecipientNumber.Text))
            {
                MessageBox.Show("il numero cui inviare il fax deve essere compilato", "Fax non inviabile", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (CmbFaxSenders.SelectedValue == null)
            {
                MessageBox.Show("il mittente del fax deve essere selezionato", "Fax non inviabile", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            // SelectedValue is the selected sender's Email, checked above.
            var args = new FaxSendEventArgs(FaxSentEvent)
                           {
                               FromAddress = CmbFaxSenders.SelectedValue.ToString(),
                               ToNumber = TxtRecipientNumber.Text,
                               Message = TxtMessage.Text,
                           };
            // IsChecked is a nullable bool, so a null state leaves IsAnonymous at its default.
            if (ChkAnonymous.IsChecked != null)
            {
                args.IsAnonymous = (bool) ChkAnonymous.IsChecked;
            }
            // The file selector gives at most one attachment; with none, FileNames is an empty
            // array rather than null.
            var fileNames = new List<string>();
            if (!string.IsNullOrEmpty(FslSelectFaxDoc.FileName))
            {
                fileNames.Add(FslSelectFaxDoc.FileName);
            }

            args.FileNames = fileNames.ToArray();
            // The form is cleared before raising, so handlers must read the values from args, not
            // from the controls.
            ResetForm();
            RaiseEvent(args);
            Mouse.OverrideCursor = null;
        }

        public void BindSenders(List<FaxSenderViewModel> senders)
        {
            CmbFaxSenders.ItemsSource = senders;
            CmbFaxSenders.DisplayMemberPath = "Email";
            CmbFaxSenders.SelectedValuePath = "Email";
            // Preselecting the first sender means SelectedValue is normally set without user
            // action.
            CmbFaxSenders.SelectedIndex = 0;
        }

        private void ResetForm()
        {
            TxtMessage.Text = "";
            TxtRecipientNumber.Text = "";
            ChkAnonymous.IsChecked = false;
            FslSelectFaxDoc.FileName = "";
        }

    }
}
