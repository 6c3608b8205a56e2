/*
 * Socket request removing a contact from the blacklist, with an invitation body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONContactUnblacklistRequest : JSONRequest<JSONInvitation>
    {
        public JSONContactUnblacklistRequest()
            : base(RequestType.Contact_unblacklist)
        {
        }
    }
}
