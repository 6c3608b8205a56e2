/*
 * User control exposing one bindable CallStatus dependency property of type UserPhoneStatusFinal
 * for its markup to display.
 */
using System.Windows;
using System.Windows.Controls;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for LedCallStatus.xaml
    /// </summary>
    public partial class LedCallStatus : UserControl
    {
        /// <summary>
        /// No metadata or change callback is registered, so setting the value runs no code here
        /// beyond storing it.
        /// </summary>
        public static readonly DependencyProperty CallStatusProperty =
            DependencyProperty.Register("CallStatus", typeof(Common.UserPhoneStatusFinal), typeof(LedCallStatus));

        public LedCallStatus()
        {
            InitializeComponent();
        }

        public Common.UserPhoneStatusFinal CallStatus
        {
            get { return (Common.UserPhoneStatusFinal) GetValue(CallStatusProperty); }
            set { SetValue(CallStatusProperty, value); }
        }
    }
}
