/*
 * Message typed as AbGetEntryList whose payload is a JSONAPIAbEntryListResp.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIAbGetListEntryResponse : JSONAPIRequest<JSONAPIAbEntryListResp>
    {
        public JSONAPIAbGetListEntryResponse() : base(APIRequestType.AbGetEntryList) { }
    }
}
