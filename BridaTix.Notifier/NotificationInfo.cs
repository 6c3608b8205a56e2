using BridaTix.Common.JSON;

namespace BridaTix.Notifier
{
    /// <summary>
    /// Informação exibida na bandeja: the notification's type, the counts shown in the balloon
    /// and, for a new message, its text. It is the DataContext of MixedNotification.
    /// </summary>
    public class NotificationInfo
    {
        public NotificationInfo(bool applicationVisible, NotificationType type)
        {
            ApplicationVisible = applicationVisible;
            Type = type;
        }

        /// <summary>
        /// True while the application's window is in view; the balloon is shown only when false.
        /// </summary>
        public bool ApplicationVisible { get; private set; }

        public NotificationType Type { get; private set; }

        public int TotalMissedCalls { get; set; }

        public int TotalUnreadMessages { get; set; }

        public JSONMessage Message { get; set; }
    }
}
