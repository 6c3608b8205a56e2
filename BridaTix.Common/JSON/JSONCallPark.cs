/*
 * Holds the call-park payload: PBX, extension, device MAC, the two channel names and an account
 * code. No property ignores nulls, so Json.NET writes every key and emits null for unset ones.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONCallPark
    {
        [JsonProperty(Order = 1, PropertyName = "id_pbx")]
        public string IdPbx { get; set; }

        [JsonProperty(Order = 2, PropertyName = "ext_num")]
        public string ExtNum { get; set; }

        /// <summary>
        /// The C# name MacAddress differs from the JSON key mac, so searches by either name find
        /// only one side.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "mac")]
        public string MacAddress { get; set; }

        [JsonProperty(Order = 4, PropertyName = "my_channel")]
        public string MyChannel { get; set; }

        [JsonProperty(Order = 5, PropertyName = "remote_channel")]
        public string RemoteChannel { get; set; }

        [JsonProperty(Order = 6, PropertyName = "account_code")]
        public string AccountCode { get; set; }
    }
}
