/*
 * Binds RequestType.Invite_agree to a request whose body is a JSONInvitation.
 */
namespace BridaTix.Common.JSON
{
    public class JSONContactInvitationAnswerRequest : JSONRequest<JSONInvitation>
    {
        public JSONContactInvitationAnswerRequest()
            : base(RequestType.Invite_agree)
        {
        }
    }
}
