/*
 * Holds one message string and nothing else; it has no base class.
 */
namespace BridaTix.Client
{
    public class LoadingMessageEventArgs
    {
        public string Message { get; set; }
    }
}
