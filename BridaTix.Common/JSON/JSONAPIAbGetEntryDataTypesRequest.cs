/*
 * Request message typed as AbGetEntryDataTypes, with a JSONAPIBase payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIAbGetEntryDataTypesRequest : JSONAPIRequest<JSONAPIBase>
    {
        public JSONAPIAbGetEntryDataTypesRequest() : base(APIRequestType.AbGetEntryDataTypes) { }
    }
}
