/*
 * Defines the JSON form of a global preference: a key, an optional hash, a flag written under the
 * key base64, and a value. A subclass adds a shortcut and document data. Through DefaultValue,
 * Json.NET drops base64 when it is "0" and pref_value when it is empty, so those default values
 * never appear in the output.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONGlobalPreferenceBase
    {

        [JsonProperty(Order = 1, PropertyName = "pref_key")]
        public string PreferenceKey { get; set; }

        [JsonProperty(Order = 2, PropertyName = "hash", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Hash { get; set; }

        /// <summary>
        /// "0" equals the DefaultValue, so RetrieveData = "0" is omitted while "1" is written. When
        /// JSON without this key is read, the property stays null rather than becoming "0".
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "base64", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("0")]
        public string RetrieveData { get; set; }

        [JsonProperty(Order = 4, PropertyName = "pref_value", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string Code { get; set; }

    }

    /// <summary>
    /// Order continues from 5, so shortcut and document_data come after the four base keys.
    /// </summary>
    public class JSONGlobalPreferenceValue : JSONGlobalPreferenceBase
    {

        [JsonProperty(Order = 5, PropertyName = "shortcut", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string Shortcut { get; set; }

        [JsonProperty(Order = 6, PropertyName = "document_data", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string DocumentData { get; set; }
    }
}
