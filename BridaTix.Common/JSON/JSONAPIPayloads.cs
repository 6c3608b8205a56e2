/*
 * Payload classes for the web API, serialized with Newtonsoft.Json. Each property maps to an
 * explicit JSON name, and Order fixes where it appears in the output. Because every property
 * ignores nulls, a half-filled object sends only the fields that were set.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Voicemail settings of a PBX extension, read and written whole.
    /// </summary>
    public class JSONAPIVoiceMailData
    {
        /// <summary>
        /// The extension is identified by idPbx, idExt and extNum; any of them left null is left
        /// out of the JSON.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idPbx", NullValueHandling = NullValueHandling.Ignore)]
        public string IdPbx { get; set; }

        [JsonProperty(Order = 2, PropertyName = "idExt", NullValueHandling = NullValueHandling.Ignore)]
        public string IdExt { get; set; }

        [JsonProperty(Order = 3, PropertyName = "extNum", NullValueHandling = NullValueHandling.Ignore)]
        public string ExtNum { get; set; }

        [JsonProperty(Order = 4, PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(Order = 5, PropertyName = "surname", NullValueHandling = NullValueHandling.Ignore)]
        public string Surname { get; set; }

        [JsonProperty(Order = 6, PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty(Order = 7, PropertyName = "vmPassword", NullValueHandling = NullValueHandling.Ignore)]
        public string VmPassword { get; set; }

        /// <summary>
        /// VmStore and the two file-name fields are sent as plain strings, with no check here.
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "vmStore", NullValueHandling = NullValueHandling.Ignore)]
        public string VmStore { get; set; }

        [JsonProperty(Order = 9, PropertyName = "vmUnavailableFileName", NullValueHandling = NullValueHandling.Ignore)]
        public string VmUnavailableFileName { get; set; }

        [JsonProperty(Order = 10, PropertyName = "vmBusyFileName", NullValueHandling = NullValueHandling.Ignore)]
        public string VmBusyFileName { get; set; }
    }

    /// <summary>
    /// A mail-to-fax sender: the fax number and the email allowed to send through it.
    /// </summary>
    public class JSONAPIMailToFax
    {
        /// <summary>
        /// The C# property keeps the lowercase name, but the attribute fixes the JSON name, so
        /// renaming the property would not change the wire format.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "mailToFaxId", NullValueHandling = NullValueHandling.Ignore)]
        public string mailToFaxId { get; set; }

        [JsonProperty(Order = 2, PropertyName = "number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }

        [JsonProperty(Order = 3, PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }
    }

    /// <summary>
    /// Filter and page of a received-faxes list request.
    /// </summary>
    public class JSONAPIGetFaxesListReq
    {
        [JsonProperty(Order = 1, PropertyName = "idCliente", NullValueHandling = NullValueHandling.Ignore)]
        public string IdCliente { get; set; }

        [JsonProperty(Order = 2, PropertyName = "number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }

        /// <summary>
        /// Dates go out as strings in whatever format the caller builds; nothing here parses or
        /// checks them.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "dateFrom", NullValueHandling = NullValueHandling.Ignore)]
        public string DateFrom { get; set; }

        [JsonProperty(Order = 4, PropertyName = "dateTo", NullValueHandling = NullValueHandling.Ignore)]
        public string DateTo { get; set; }

        [JsonProperty(Order = 5, PropertyName = "senderPrefix", NullValueHandling = NullValueHandling.Ignore)]
        public string SenderPrefix { get; set; }

        /// <summary>
        /// Paging values are strings too, so a page size of 20 is written as "20", quoted, not as a
        /// number.
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "resultsPerPage", NullValueHandling = NullValueHandling.Ignore)]
        public string ResultsPerPage { get; set; }

        [JsonProperty(Order = 7, PropertyName = "startFromPage", NullValueHandling = NullValueHandling.Ignore)]
        public string StartFromPage { get; set; }
    }

    /// <summary>
    /// Body of the numbers-list replies: the numbers the user manages.
    /// </summary>
    public class JSONAPINumberList
    {
        /// <summary>
        /// A null list is omitted entirely, while an empty list is written as [].
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "numbers", NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.List<string> Numbers { get; set; }
    }

    /// <summary>
    /// Body of the fax-numbers replies: the user's fax numbers.
    /// </summary>
    public class JSONAPIFaxGetNumberList
    {
        /// <summary>
        /// Unlike JSONAPINumberList, each entry here is a JSONAPIFaxNumberDetail object rather than
        /// a bare string.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "numbers", NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.List<JSONAPIFaxNumberDetail> Numbers { get; set; }
    }
}
