namespace BridaTix.Common.Enums
{
    /// <summary>
    /// Values follow declaration order from New = 0, so inserting a member renumbers every later
    /// one.
    /// </summary>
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
        SelfDeleted,
        // Names the client uses; numbers, not names, go on the wire
        Accepted = Confirmed,
        Declined = Denied,
        Blocked = BlackListed,
        AddedIgnored = BlackListed,
        Ignored = SelfBlackListed
        
    }
}
