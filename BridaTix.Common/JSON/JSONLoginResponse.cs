/*
 * Wraps a JSONCredentials payload under RequestType.Auth_reply and adds a token property,
 * serialised with Order 7 and left out when null.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONLoginResponse : JSONRequest<JSONCredentials>
    {
        public JSONLoginResponse()
            : base(RequestType.Auth_reply)
        {
        }

        [JsonProperty(Order = 7, PropertyName = "token",
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ClientToken { get; set; }
    }
}
