/*
 * Shows tray notifications through one shared MixedNotification balloon, which the static
 * constructor creates and wires up. SetNotifyIcon must supply the TaskbarIcon before any balloon
 * is shown or the network methods run, because they use it directly. Notify keeps the latest info,
 * shows the summary balloon when the application is not visible, then plays a system sound and
 * tells the control which section to show. The IsShown flag stops the balloon from being reopened
 * while it is up and is cleared when the control reports it closed. Tray icon clicks and focus
 * requests from the balloon are both passed on through the public ApplicationFocusRequested event.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using H.NotifyIcon;
using BridaTix.Notifier.UserControls;
using System.Media;

namespace BridaTix.Notifier
{
    /// <summary>
    /// Classe que exibe informações na bandeja do sistema
    /// </summary>
    public static class MessageNotifier
    {
        /// <summary>
        /// Longer message texts are cut to this many characters plus "..."; for example, a
        /// 50-character text becomes its first 40 characters followed by the ellipsis.
        /// </summary>
        private const int MAX_MESSAGE_LENGHT_DISPLAYED = 40;

        private static TaskbarIcon _icon;
        private static bool _isShown;
        /// <summary>
        /// Most recent info given to Notify; ResetMissedCalls and HideIncomingCall read its
        /// missed-call count from here.
        /// </summary>
        private static NotificationInfo _lastInfo;
        
        private static MixedNotification _mixedNotificationControl;
        
        /// <summary>
        /// Construtor Estático
        /// </summary>
        static MessageNotifier()
        {
            // Starting with a default instance lets ResetMissedCalls and HideIncomingCall run
            // before the first Notify without a null reference.
            _lastInfo = new NotificationInfo(true, NotificationType.OnlyMainInfo);
            _mixedNotificationControl = new MixedNotification();
            // These handlers let the control clear IsShown on close and pass focus requests
            // outward.
            _mixedNotificationControl.NotificationClosed += NotificationClosed;
            _mixedNotificationControl.ApplicationFocusRequested += Application_FocusRequested;
            
            IsShown = false;
        }

        public static bool IsShown
        {
            get { return _isShown; }
            set { _isShown = value; }
        }

        /// <summary>
        /// Estabelece o icone que será usado para a aplicação
        /// </summary>
        /// <param name="icon"></param>
        public static void SetNotifyIcon(TaskbarIcon icon)
        {
            _icon = icon;

            _icon.TrayLeftMouseDown += IconOnTrayLeftMouseDown;                       
        }
                

        /// <summary>
        /// Notifica ao usuário a informação especificada
        /// </summary>
        /// <param name="info"></param>
        public static void Notify(NotificationInfo info)
        {
            _lastInfo = info;
            // An incoming call shows the summary balloon even when there are no missed calls and
            // no unread messages.
            bool forceShow = (info.Type == NotificationType.IncomingCall);
            ShowGlobalInfo(info, forceShow);

            // This runs after ShowGlobalInfo, so the DataContext, when it was set, already holds
            // this info before a type-specific Show method is called. Invitation gets only the
            // summary.
            switch (info.Type)
            {
                case NotificationType.OnlyMainInfo:
                    ShowGlobalInfo(info, false);
                    break;
                case NotificationType.NewMessage:
                    NotifyNewMessage(info);
                    break;
                case NotificationType.IncomingCall:
                    NotifyNewCall(info);
                    break;
                case NotificationType.AttachmentDownloaded:
                    NotifyAttachmentDownloaded(info);
                    break;
                case NotificationType.Invitation:
                    break;
            }
        }

        public static void ResetMissedCalls()
        {
            // Changes the stored info object itself, so the next HideIncomingCall passes zero
            // missed calls.
            _lastInfo.TotalMissedCalls = 0;
        }

        private static void PlayMessageArrivedSound()
        {
            SystemSounds.Exclamation.Play();
        }

        private static void PlayIncomingCallSound()
        {
            SystemSounds.Exclamation.Play();
        }

        private static void PlayAttachmentDowloadedSound()
        {
            SystemSounds.Question.Play();
        }

        private static void NotifyAttachmentDownloaded(NotificationInfo info)
        {
            PlayAttachmentDowloadedSound();
            _mixedNotificationControl.ShowAttachmentDownloaded();
        }

        private static void NotifyNewCall(NotificationInfo info)
        {
            PlayIncomingCallSound();
            _mixedNotificationControl.ShowCall();
        }

        private static void NotifyNewMessage(NotificationInfo info)
        {
            PlayMessageArrivedSound();

            string plainMessage = info.Message.MessageText;
            if (plainMessage.Length > MAX_MESSAGE_LENGHT_DISPLAYED)
            {
                // The truncation is written back into the caller's message object, which is the
                // same object held in _lastInfo and possibly bound as DataContext.
                info.Message.MessageText = plainMessage.Substring(0, MAX_MESSAGE_LENGHT_DISPLAYED) + "...";
            }

            _mixedNotificationControl.ShowMessage();
        }

        public static void HideIncomingCall()
        {
            // The control receives the missed-call count from the last notification.
            _mixedNotificationControl.HideCall(_lastInfo.TotalMissedCalls);            
        }

        private static void ShowGlobalInfo(NotificationInfo info, bool forceShow = false)
        {
            //** Verifica se as informações globais devem ser exibidas
            bool show = (((info.TotalMissedCalls > 0) || (info.TotalUnreadMessages > 0)) || forceShow);

            //** Se a aplicação não estiver em foco e se as informações globais precisarem ser mostradas
            if ((info.ApplicationVisible == false) && show)
            {
                _mixedNotificationControl.DataContext = info;

                //** Caso a notificação não esteja mais sendo mostrada
                if (IsShown == false)
                {
                    _icon.ShowCustomBalloon(_mixedNotificationControl, PopupAnimation.Fade, null);
                    IsShown = true;
                }
            }
        }

        public static void NotifyDisconnectedNetwork(string tooltip, string message, Window window)
        {
            // The tray icon, tooltip and window icon are switched together so that all three show
            // the same connection state.
            _icon.Icon = Images.TrayIcons.Disconnected;
            _icon.ToolTipText = tooltip;
            ChangeApplicationIcon(window, "Disconnected");

            DisconnectedBalloon disconnectBalloon = new DisconnectedBalloon();
            disconnectBalloon.TxtMessage.Text = message;
            _icon.ShowCustomBalloon(disconnectBalloon, PopupAnimation.Fade, null);
        }

        public static void NotifyConnectedNetwork(string tooltip, Window window)
        {
            _icon.Icon = Images.TrayIcons.Connected;
            _icon.ToolTipText = tooltip;
            ChangeApplicationIcon(window, "Connected");

            // Closes any open balloon, including the disconnected balloon shown earlier.
            _icon.CloseBalloon();
        }

        private static void ChangeApplicationIcon(Window window, string iconName)
        {
            // Builds a pack URI to an .ico resource, so iconName must match a file name under
            // NewIcons/TrayIcons.
            window.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/NewIcons/TrayIcons/" + iconName + ".ico", UriKind.RelativeOrAbsolute));        
        }

        /// <summary>
        /// Evento responsável pela troca de foco para a aplicação
        /// </summary>
        public static event EventHandler ApplicationFocusRequested;

        /// <summary>
        /// Resetting IsShown here lets the next ShowGlobalInfo open the balloon again.
        /// </summary>
        private static void NotificationClosed(EventArgs e)
        {
            if (_icon != null)
            {
                _icon.CloseBalloon();
            }
            IsShown = false;
        }

        private static void Application_FocusRequested(object sender, EventArgs e)
        {
            // Focusing the application from the balloon first hides the call view, using the
            // current missed-call count.
            HideIncomingCall();

            if (ApplicationFocusRequested != null)
            {
                ApplicationFocusRequested(sender, e);
            }
        }

        private static void IconOnTrayLeftMouseDown(object sender, RoutedEventArgs e)
        {
            if (ApplicationFocusRequested != null)
            {
                // Unlike the balloon path, a tray click does not hide the call view before raising
                // the event.
                ApplicationFocusRequested(sender, new EventArgs());
            }
        }
    }
}
