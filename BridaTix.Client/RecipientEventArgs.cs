/*
 * Event data carrying one user as the recipient.
 */
using BridaTix.Common.ViewModels;

namespace BridaTix.Client
{
    public class RecipientEventArgs
    {
        public UserViewModel Recipient { get; set; }
    }
}
