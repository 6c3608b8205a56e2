using Newtonsoft.Json;
using System.ComponentModel;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Reperimento dei dati relativi ad una numero
    /// </summary>
    public class JSONAPIPbxExtDetails
    {
        #region Properties

        /// <summary>
        /// Id del numero.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idExt")]
        public string IdExt { get; set; }

        /// <summary>
        /// Numero
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "extNum")]
        [DefaultValue("")]
        public string ExtNum { get; set; }

        #endregion //Properties
    }
}
