using Newtonsoft.Json;
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// This class represents the json file for obtaining extension details on a specific PBX.
    /// </summary>
    public class JSONAPIPbxExt
    {
        /// <summary>
        /// Client identifier
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idCliente", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string IDCliente { get; set; }

        /// <summary>
        /// PBX identifier
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "idPbx", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string IDPbx { get; set; }

        /// <summary>
        /// Extension number
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "extNum", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public string ExtNum { get; set; }


        /// <summary>
        /// Contains the Extension detail instance
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "extensions", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public List<JSONAPIPbxExtDetails> Extensions { get; set; }
    }
}
