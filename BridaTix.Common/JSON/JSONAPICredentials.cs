using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Credenziali di accesso
    /// </summary>
    public class JSONAPICredentials
    {
        #region Properties

        /// <summary>
        /// Email utente
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "username")]
        public string Username { get; set; }

        /// <summary>
        /// Password che contiene una chiave di sicurezza per l'utente
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "password")]
        public string Password { get; set; }
 
        #endregion //Properties
    }
}
