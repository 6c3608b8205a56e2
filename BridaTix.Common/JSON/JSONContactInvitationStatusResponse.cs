/*
 * Uses the same JSONInvitation payload as the contact-deleted reply, but is tagged
 * RequestType.Invite_status.
 */
namespace BridaTix.Common.JSON
{
    public class JSONContactInvitationStatusResponse : JSONRequest<JSONInvitation>
    {
        public JSONContactInvitationStatusResponse()
            : base(RequestType.Invite_status)
        {

        }
    }
}
