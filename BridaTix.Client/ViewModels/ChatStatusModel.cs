/*
 * Wraps a chat status with a display label, which is the enum member's name as text.
 */
using BridaTix.Common;

namespace BridaTix.Client.ViewModels
{
    public class ChatStatusModel
    {
        public ChatStatusModel( UserChatStatus status )
        {
            Status = status;
        }

        public UserChatStatus Status { get; set; }
        public string Label { get { return Status.ToString(); } }
    }
}
