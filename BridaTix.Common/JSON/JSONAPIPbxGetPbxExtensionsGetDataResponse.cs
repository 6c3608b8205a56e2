/*
 * Message typed as PbxExtensionsGetData whose payload is a list of JSONAPIPbxExtGetData entries.
 */
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxGetPbxExtensionsGetDataResponse : JSONAPIRequest<List<JSONAPIPbxExtGetData>>
    {
        public JSONAPIPbxGetPbxExtensionsGetDataResponse() : base(APIRequestType.PbxExtensionsGetData) { }
    }
}
