/*
 * Passes MailToFaxGetSendersList to the request base, with the senders-list wrapper as payload
 * type.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIMailToFaxGetSendersListResponse : JSONAPIRequest<JSONAPIMailToFaxSenders>
    {
        public JSONAPIMailToFaxGetSendersListResponse() : base(APIRequestType.MailToFaxGetSendersList) { }
    }
}
