/*
 * Request message typed as PbxExtensionsGetData, carrying one JSONAPIPbxExtGetData payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtensionsGetDataRequest : JSONAPIRequest<JSONAPIPbxExtGetData>
    {
        public JSONAPIPbxExtensionsGetDataRequest() : base(APIRequestType.PbxExtensionsGetData) { }
    }
}
