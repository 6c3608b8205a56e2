namespace BridaTix.Client
{
    /// <summary>
    /// Placeholder until the client's start is written: only the member ActivateMainWindow calls.
    /// </summary>
    public partial class NewUserWindow : BridaTixWindow
    {
        public void ActionOpen(bool value)
        {
        }
    }
}
