/*
 * Invite_submit frames are read into this class, which has a JSONInvitation body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONInvitationSubmitResponse : JSONRequest<JSONInvitation>
    {
        public JSONInvitationSubmitResponse()
            : base(RequestType.Invite_submit)
        {
        }
    }
}
