/*
 * Passes MailToFaxSetSenderData to the request base, with one mail-to-fax sender entry as payload.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIMailToFaxSetSenderDataRequest : JSONAPIRequest<JSONAPIMailToFax>
    {
        public JSONAPIMailToFaxSetSenderDataRequest() : base(APIRequestType.MailToFaxSetSenderData) { }
    }
}
