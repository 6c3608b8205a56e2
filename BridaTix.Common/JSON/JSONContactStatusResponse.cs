/*
 * Message typed as Contact_status whose payload is a JSONContact.
 */
namespace BridaTix.Common.JSON
{
    public class JSONContactStatusResponse : JSONRequest<JSONContact>
    {
        public JSONContactStatusResponse() : base(RequestType.Contact_status) { }
    }
}
