/*
 * Binds APIRequestType.PbxExtGetList to a request whose body is a JSONAPIPbxExt.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetListRequest : JSONAPIRequest<JSONAPIPbxExt>
    {
        public JSONAPIPbxExtGetListRequest()
            : base(APIRequestType.PbxExtGetList)
        {
        }
    }
}
