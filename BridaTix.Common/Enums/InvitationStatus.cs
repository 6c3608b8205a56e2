/*
 * States an invitation between two contacts can be in, numbered from 0 in declaration order.
 */
namespace BridaTix.Common.Enums
{
    public enum InvitationStatus
    {

        New,
        Pending,
        MailPending,
        Confirmed,
        Denied,
        BlackListed,
        PBXUser,
        Waiting,
        SelfDenied,
        SelfBlackListed,
        Deleted,
        SelfDeleted
        
    }
}
