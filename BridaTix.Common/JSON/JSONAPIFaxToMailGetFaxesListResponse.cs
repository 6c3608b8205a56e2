/*
 * Declares the request wrapper with a JSONAPIGetFaxesListResponse payload, passing
 * APIRequestType.FaxToMailGetFaxesList to the JSONAPIRequest base.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIFaxToMailGetFaxesListResponse : JSONAPIRequest<JSONAPIGetFaxesListResponse>
    {
        public JSONAPIFaxToMailGetFaxesListResponse() : base(APIRequestType.FaxToMailGetFaxesList)
        {
        }
    }
}
