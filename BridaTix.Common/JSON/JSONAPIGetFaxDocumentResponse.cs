/*
 * Pairs FaxToMailGetFaxDocument with a JSONAPIGetFaxDocResponse body and CdrDetailsGetList with a
 * JSONAPICdrDetailsListResponse body, each fixed in its constructor.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIGetFaxDocumentResponse : JSONAPIRequest<JSONAPIGetFaxDocResponse>
    {
        public JSONAPIGetFaxDocumentResponse()
            : base(APIRequestType.FaxToMailGetFaxDocument)
        {
        }
    }

    public class JSONAPIGeCdrListResponse : JSONAPIRequest<JSONAPICdrDetailsListResponse>
    {
        public JSONAPIGeCdrListResponse()
            : base(APIRequestType.CdrDetailsGetList)
        {
        }
    }
}
