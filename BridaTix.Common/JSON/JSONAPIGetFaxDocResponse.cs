/*
 * Carries a fax document's file name and contents. Json.NET reads and writes the byte array as a
 * Base64 string.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIGetFaxDocResponse
    {
        [JsonProperty(Order = 1, PropertyName = "faxFileName")]
        public string FaxFileName { get; set; }

        [JsonProperty(Order = 2, PropertyName = "faxFileData")]
        public byte[] FaxFileData { get; set; }
    }
}
