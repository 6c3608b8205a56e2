/*
 * Declares a request with no payload, derived from JSONEmptyRequest and identified only by
 * RequestType.Preferences_request.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAllPreferencesValuesRequest : JSONEmptyRequest
    {
        public JSONAllPreferencesValuesRequest()
            : base(RequestType.Preferences_request)
        {

        }
    }
}
