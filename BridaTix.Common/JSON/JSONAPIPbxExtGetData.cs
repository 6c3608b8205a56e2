/*
 * Carries the data of one PBX extension as strings: its PBX and extension ids, number, password,
 * name, contact details and call settings. Every property sets NullValueHandling.Ignore and
 * DefaultValueHandling.Ignore but has no DefaultValue attribute, so a key is left out only when
 * its value is null, and an empty string is still written. Order fixes the key sequence from idPbx
 * through callWaiting.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Dati di un interno del centralino
    /// </summary>
    public class JSONAPIPbxExtGetData
    {
        #region Properties

        /// <summary>
        /// Ids are kept as strings. Because null values drop their keys, an instance with only
        /// IDExt = "12" serializes as {"idExt":"12"}.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idPbx", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IDPbx { get; set; }

        [JsonProperty(Order = 2, PropertyName = "idExt", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IDExt { get; set; }

        [JsonProperty(Order = 3, PropertyName = "extNum", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ExtNum { get; set; }

        /// <summary>
        /// Written out as plain text whenever it is set; leaving it null keeps the key out of the
        /// JSON.
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "extPassword", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ExtPassword { get; set; }

        [JsonProperty(Order = 5, PropertyName = "name", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(Order = 6, PropertyName = "surname", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Surname { get; set; }

        [JsonProperty(Order = 7, PropertyName = "email", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty(Order = 8, PropertyName = "mobile", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Mobile { get; set; }

        [JsonProperty(Order = 9, PropertyName = "callerId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CallerId { get; set; }

        /// <summary>
        /// A string like every other field here, so a timeout of 20 is written quoted as "20"
        /// rather than as a number.
        /// </summary>
        [JsonProperty(Order = 10, PropertyName = "ringTimeout", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string RingTimeout { get; set; }

        /// <summary>
        /// Twin and CallWaiting are strings rather than bools, so their on/off form is whatever
        /// text was set; nothing in this class checks it.
        /// </summary>
        [JsonProperty(Order = 11, PropertyName = "twin", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Twin { get; set; }

        [JsonProperty(Order = 12, PropertyName = "callWaiting", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CallWaiting { get; set; }

        #endregion //Properties
    }
}
