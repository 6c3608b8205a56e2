/*
 * Binds RequestType.Contact_unblacklisted to a message whose body is a JSONInvitation.
 */
namespace BridaTix.Common.JSON
{
    public class JSONContactUnblacklistedResponse : JSONRequest<JSONInvitation>
    {
        public JSONContactUnblacklistedResponse()
            : base(RequestType.Contact_unblacklisted)
        {
        }
    }
}
