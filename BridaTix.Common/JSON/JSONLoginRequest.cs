/*
 * Login message typed as Auth_request with a JSONCredentials payload. Its client token is written
 * as "token" only when it is neither null nor the empty default.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONLoginRequest : JSONRequest<JSONCredentials>
    {
        public JSONLoginRequest() : base(RequestType.Auth_request) { }

        [JsonProperty(Order = 7, PropertyName = "token", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValueAttribute("")]
        public string ClientToken { get; set; }
    }
}
