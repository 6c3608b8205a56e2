/*
 * A WPF user control that holds a user's full name, chat status and chat availability as
 * dependency properties that XAML can bind to. The chat status is stored as a UserChatStatus value
 * but read and written by code as an int. Only the int wrapper raises PropertyChanged.
 */
using System.Windows;
using BridaTix.Common;

namespace BridaTix.Client.UserControls
{
    public partial class UserMiniDisplay : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public UserMiniDisplay()
        {
            InitializeComponent();
        }
        #region [dependency properties]

        public bool IsChattable { get { return (bool)GetValue(IsChattableProperty); } set { SetValue(IsChattableProperty, value); } }

        public static readonly DependencyProperty IsChattableProperty = DependencyProperty.Register("IsChattable", typeof(bool), typeof(UserMiniDisplay));

        public int ChatStatusMini
        {
            get { return (int)GetValue(ChatStatusMiniProperty); }
            // Casts the int to UserChatStatus, the type the property is registered with. Bindings
            // that write through SetValue directly skip this setter and its notification.
            set
            {
                SetValue(ChatStatusMiniProperty, (UserChatStatus)value);
                NotifyPropertyChanged("ChatStatusMini");
            }
        }

        public static readonly DependencyProperty ChatStatusMiniProperty = DependencyProperty.Register("ChatStatusMini", typeof(UserChatStatus), typeof(UserMiniDisplay));

        public string FullName { get { return (string)GetValue(FullNameProperty); } set { SetValue(FullNameProperty, value); } }

        public static readonly DependencyProperty FullNameProperty = DependencyProperty.Register("FullName", typeof(string), typeof(UserMiniDisplay));
        #endregion

        #region [NotifyProperty]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with none it does nothing.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }
        #endregion [NotifyProperty]
    }
}
