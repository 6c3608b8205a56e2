/*
 * Declares the JSONRequest wrapper for a JSONInvitation payload, tagged
 * RequestType.Contact_deleted.
 */
namespace BridaTix.Common.JSON
{
    public class JSONContactDeletedResponse : JSONRequest<JSONInvitation>
    {
        public JSONContactDeletedResponse()
            : base(RequestType.Contact_deleted)
        {

        }
    }
}
