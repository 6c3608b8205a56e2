/*
 * Holds a fax's id, date and caller, each as a string for Newtonsoft.Json. Every key is omitted
 * when its value is null. DefaultValueHandling.Ignore has no DefaultValue to compare against here,
 * so it uses the string default of null, and an empty string is still written.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIFaxFields
    {
        #region Properties

        /// <summary>
        /// Id del fax
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "faxId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FaxId { get; set; }

        /// <summary>
        /// Data del fax
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "faxDate", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FaxDate { get; set; }

        /// <summary>
        /// Chi ha inviato il fax
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "callerId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CallerId { get; set; }
        #endregion //Properties

    }
}
