/*
 * Passes FaxToMailSetNumberData to the JSONAPIRequest base, with a fax number detail as payload
 * type.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIFaxToMailSetNumberDataResponse : JSONAPIRequest<JSONAPIFaxNumberDetail>
    {
        public JSONAPIFaxToMailSetNumberDataResponse() : base(APIRequestType.FaxToMailSetNumberData) { }
    }
}
