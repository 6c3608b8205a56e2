/*
 * Binds FaxToMailGetFormats to a request whose payload type is JSONAPIBase.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIFaxToMailGetFormatsRequest : JSONAPIRequest<JSONAPIBase>
    {
        public JSONAPIFaxToMailGetFormatsRequest() : base(APIRequestType.FaxToMailGetFormats) { }
    }
}
