/*
 * Two typed requests fixed in their constructors: Contact_get_status with a JSONContact body and
 * Contact_blacklist with a JSONInvitation body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONContactStatusRequest : JSONRequest<JSONContact>
    {
        public JSONContactStatusRequest()
            : base(RequestType.Contact_get_status)
        {
        }
    }

    public class JSONContactBlackListRequest : JSONRequest<JSONInvitation>
    {
        public JSONContactBlackListRequest()
            : base(RequestType.Contact_blacklist)
        {
        }
    }
}
