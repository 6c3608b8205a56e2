using Newtonsoft.Json;
using System.ComponentModel;
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Represents a global preference together with its list of values.
    /// </summary>
    public class JSONGlobalPreference : JSONGlobalPreferenceBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public JSONGlobalPreference()
        {
            // Starts with an empty list rather than null, so the list is written even when it has
            // no entries; only an explicit null drops pref_data from the JSON.
            Values = new List<JSONGlobalPreferenceValue>();
        }

        /// <summary>
        /// Contains the list of JSONGlobalPreferenceValue.
        /// </summary>
        [DefaultValue((string)null)]
        [JsonProperty(Order = 5, PropertyName = "pref_data", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
        public List<JSONGlobalPreferenceValue> Values { get; set; }
    }
}
