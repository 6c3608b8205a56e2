/*
 * Shared fields of requests typed by RequestType: the type is kept out of the JSON, sessionId has
 * no null-skipping setting of its own, and peerType is dropped when null or empty.
 */
using BridaTix.Common.Resources;
using Newtonsoft.Json;
using System.ComponentModel;
namespace BridaTix.Common.JSON
{
    public interface IJSONRequest
    {
        [JsonIgnore]
        RequestType RequestActionType { get; set; }

        [JsonProperty(Order = 2, PropertyName = "sessionId")]
        string SessionID { get; set; }

        [DefaultValue("")]
        [JsonProperty(Order = 3, PropertyName = "peerType", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        string PeerType { get; set; }
    }
}
