using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// The id, data and short number fields have no null handling, so a null is written as JSON
    /// null. The type id and label are left out when null.
    /// </summary>
    public class JSONAPIAbEntryData
    {
        #region Properties

        /// <summary>
        /// Id dell'elemento
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "dataId")]
        public string DataId { get; set; }

        /// <summary>
        /// Tipo di dato: Cellulare, Indirizzo, etc
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "typeId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string TypeId { get; set; }

        /// <summary>
        /// Descrizione del dato
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "typeLabel", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string TypeLabel { get; set; }

        /// <summary>
        /// Il dato vero e proprio
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "data")]
        public string Data { get; set; }

        /// <summary>
        /// Data in cui viene effettuato il match del numero in ingresso o uscita
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "shortNumber")]
        public string ShortNumber { get; set; }
        #endregion //Properties
    }
}
