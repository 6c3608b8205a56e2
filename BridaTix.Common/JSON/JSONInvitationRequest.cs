/*
 * SendInvitationRequest sends this with the owner and contact CTI in the body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONInvitationRequest : JSONRequest<JSONInvitation>
    {
        public JSONInvitationRequest()
            : base(RequestType.Invite_request)
        {
        }
    }
}
