using Newtonsoft.Json;
namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Hold Client ID result
    /// </summary>
    public class JSONAPIClienteID
    {
        /// <summary>
        /// Client ID
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idCliente", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int ClienteId { get; set; }
    }
}
