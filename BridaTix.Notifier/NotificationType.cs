namespace BridaTix.Notifier
{
    /// <summary>
    /// Tipo da notificação passada a MessageNotifier.Notify
    /// </summary>
    public enum NotificationType
    {
        OnlyMainInfo,
        NewMessage,
        IncomingCall,
        AttachmentDownloaded,
        Invitation
    }
}
