/*
 * Two typed API messages fixed in their constructors: PbxExtSetData with a JSONAPIPbxExtGetData
 * body, and FaxToMailGetNumbersList with a JSONAPIFaxGetNumberList body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxGetPbxExtSetDataResponse : JSONAPIRequest<JSONAPIPbxExtGetData>
    {
        public JSONAPIPbxGetPbxExtSetDataResponse()
            : base(APIRequestType.PbxExtSetData)
        {
        }
    }

    public class JSONAPIFaxToMailGetNumbersListResponse : JSONAPIRequest<JSONAPIFaxGetNumberList>
    {
        public JSONAPIFaxToMailGetNumbersListResponse()
            : base(APIRequestType.FaxToMailGetNumbersList)
        {
        }
    }
}
