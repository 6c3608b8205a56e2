/*
 * Message typed as AbGetList whose payload is a JSONAPIAbList.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIAbGetListResponse : JSONAPIRequest<JSONAPIAbList>
    {
        public JSONAPIAbGetListResponse() : base(APIRequestType.AbGetList) { }
    }
}
