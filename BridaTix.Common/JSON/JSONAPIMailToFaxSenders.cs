/*
 * Wraps mail-to-fax sender entries under the JSON key sendersList. Nothing here creates the list,
 * so it stays null until it is set or deserialized.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIMailToFaxSenders
    {
        #region Properties

        /// <summary>
        /// Elenco degli indirizzi email
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "sendersList")]
        public List<JSONAPIMailToFax> SendersList { get; set; }

        #endregion //Properties

    }
}
