/*
 * Passes FaxToMailDeleteFaxDocument to the generic request base, with the same payload type as the
 * get-fax-document request.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIFaxToMailDeleteFaxDocumentRequest : JSONAPIRequest<JSONAPIGetFaxDocRequest>
    {
        public JSONAPIFaxToMailDeleteFaxDocumentRequest() : base(APIRequestType.FaxToMailDeleteFaxDocument) { }
    }
}
