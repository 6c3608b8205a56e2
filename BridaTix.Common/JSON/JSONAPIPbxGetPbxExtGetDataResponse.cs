/*
 * Declares the wrapper for a JSONAPIPbxExtGetData payload, passing APIRequestType.PbxExtGetData to
 * the JSONAPIRequest base.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxGetPbxExtGetDataResponse : JSONAPIRequest<JSONAPIPbxExtGetData>
     {
        public JSONAPIPbxGetPbxExtGetDataResponse()
            : base(APIRequestType.PbxExtGetData)
        {
        }      
    }
}
