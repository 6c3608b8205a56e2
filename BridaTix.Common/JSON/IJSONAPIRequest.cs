/*
 * Fields every API request shares when serialized with Json.NET. RequestActionType is marked to
 * stay out of the JSON, and sessionId, sessionType, peerType and reply follow in orders 2 to 5,
 * each skipped when null.
 */
using BridaTix.Common.Types;
using Newtonsoft.Json;
using System.ComponentModel;

namespace BridaTix.Common.JSON
{
    public interface IJSONAPIRequest
    {
        [JsonIgnore]
        APIRequestType RequestActionType { get; set; }

        [JsonProperty(Order = 2, PropertyName = "sessionId", NullValueHandling = NullValueHandling.Ignore)]
        string SessionID { get; set; }

        [JsonProperty(Order = 3, PropertyName = "sessionType", NullValueHandling = NullValueHandling.Ignore)]
        string SessionType { get; set; }

        /// <summary>
        /// DefaultValue("") with DefaultValueHandling.Ignore also skips peerType when it is empty;
        /// reply below uses the same pair.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty(Order = 4, PropertyName = "peerType", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        string PeerType { get; set; }

        [JsonProperty(Order = 5, PropertyName = "reply", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        string Reply { get; set; }
    }
}
