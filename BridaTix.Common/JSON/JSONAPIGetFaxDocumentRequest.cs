/*
 * Passes FaxToMailGetFaxDocument to the request base; the delete request uses the same payload
 * type.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIGetFaxDocumentRequest : JSONAPIRequest<JSONAPIGetFaxDocRequest>
    {
        public JSONAPIGetFaxDocumentRequest() : base(APIRequestType.FaxToMailGetFaxDocument) { }
    }
}
