using Newtonsoft.Json;
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// This class represents the json file for obtaining the list of entry types.
    /// </summary>
    public class JSONAPIAbGetEntryDataTypes
    {
        /// <summary>
        /// Contains the instances for this address book entry details
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "dataTypes")]
        public List<JSONAPIAbGetType> DataTypes { get; set; }
    }
}
