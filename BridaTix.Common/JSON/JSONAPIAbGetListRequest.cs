/*
 * Binds APIRequestType.AbGetList to a request whose body is a JSONAPIClienteID.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIAbGetListRequest : JSONAPIRequest<JSONAPIClienteID>
    {
        public JSONAPIAbGetListRequest()
            : base(APIRequestType.AbGetList)
        {
        }
    }
}
