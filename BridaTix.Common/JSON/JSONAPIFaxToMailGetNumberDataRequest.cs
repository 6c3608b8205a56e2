/*
 * Passes FaxToMailGetNumberData to the generic request base, with a fax number detail as payload
 * type.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIFaxToMailGetNumberDataRequest : JSONAPIRequest<JSONAPIFaxNumberDetail>
    {
        public JSONAPIFaxToMailGetNumberDataRequest() : base(APIRequestType.FaxToMailGetNumberData) { }
    }
}
