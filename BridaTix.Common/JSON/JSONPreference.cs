/*
 * Models a preference as a key with a type and a single value, and a subclass adds a list of
 * values under pref_values. An empty type or value equals DefaultValue("") and is dropped from the
 * JSON, the same as null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONPreference
    {
        [JsonProperty(Order=1, PropertyName = "pref_key")]
        public string PreferenceKey { get; set; }

        [JsonProperty(Order = 2, PropertyName = "pref_type", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string PreferenceType { get; set; }

        [JsonProperty(Order = 3, PropertyName = "pref_value", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string Value { get; set; }
    }

    public class JSONPreferenceValues : JSONPreference
    {
        #region Contructor
        public JSONPreferenceValues()
        {
            // Starting with an empty list means Values is not null on a new instance. An empty
            // list does not equal the null DefaultValue, so it is still serialized as [].
            Values = new List<string>();
        }
        #endregion //Contructor

        #region Properties

        [JsonProperty(Order = 4, PropertyName = "pref_values", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(null)]
        public List<string> Values { get; set; }

        #endregion //Properties

    }
}
