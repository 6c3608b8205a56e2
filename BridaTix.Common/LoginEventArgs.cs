/*
 * Two plain classes carry login outcomes: the success class holds the connected user, and the
 * failure class adds a code and message. Neither derives from EventArgs, and ConnectedUser is a
 * public field.
 */
namespace BridaTix.Common
{
    public class LoginEventArgs
    {
        public IBridaTixUser ConnectedUser;
    }

    public class LoginFailedEventArgs
    {
        public IBridaTixUser ConnectedUser;
        public int Code { get; set; }
        public string Message { get; set; }
    }
}
