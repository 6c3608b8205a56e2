/*
 * Invite_reply frames are read into this class, and its body is a JSONInvitation.
 */
namespace BridaTix.Common.JSON
{
    public class JSONInvitationReplyResponse : JSONRequest<JSONInvitation>
    {
        public JSONInvitationReplyResponse()
            : base(RequestType.Invite_reply)
        {
        }
    }
}
