using System;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Object implementing generic json change room topic request
    /// </summary>
    public class JSONChangeTopicRequest : JSONRequest<JSONRoomInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONChangeTopicRequest"/> class.
        /// </summary>
        public JSONChangeTopicRequest()
            : base(RequestType.Msg_room_set_topic) { }
    }

    /// <summary>
    /// Object implementing generic json contact image request
    /// </summary>
    public class JSONContactImageRequest : JSONRequest<JSONContactImage>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONContactImageRequest"/> class.
        /// </summary>
        public JSONContactImageRequest()
            : base(RequestType.Contact_get_image) 
        {
        }
    }

    /// <summary>
    /// Object implementing JSONAPIPbxExtGetCf response
    /// </summary>
    public class JSONAPIPbxExtGetCfResponse : JSONAPIRequest<JSONAPIPbxCf>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIPbxExtGetCfResponse"/> class.
        /// </summary>
        public JSONAPIPbxExtGetCfResponse()
            : base(APIRequestType.PbxExtGetCf){ }
    }

    /// <summary>
    /// Object implementing JSONAPIPbxSetCfUnconditional response
    /// </summary>
    public class JSONAPIPbxSetCfUnconditionalResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIPbxSetCfUnconditionalResponse"/> class.
        /// </summary>
        public JSONAPIPbxSetCfUnconditionalResponse()
            : base(APIRequestType.PbxExtSetCfUnconditional) { }
    }

    /// <summary>
    /// Object implementing JSONAPINumberSetCf request
    /// </summary>
    public class JSONAPINumberSetCfRequest : JSONAPIRequest<JSONAPINumberCf>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPINumberSetCfRequest"/> class.
        /// </summary>
        public JSONAPINumberSetCfRequest()
            : base(APIRequestType.NumberSetCf) { }
    }

    /// <summary>
    /// Object implementing JSONAPIPbxExtGetCfBusy request
    /// </summary>
    public class JSONAPIPbxExtGetCfBusyRequest : JSONAPIRequest<JSONAPIPbxExt>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIPbxExtGetCfBusyRequest"/> class.
        /// </summary>
        public JSONAPIPbxExtGetCfBusyRequest()
            : base(APIRequestType.PbxExtGetCfBusy) { }
    }

    /// <summary>
    /// Object implementing JSONAPIPbxExtGetData request
    /// </summary>
    public class JSONAPIPbxExtGetDataRequest : JSONAPIRequest<JSONAPIPbxExtGetData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIPbxExtGetDataRequest"/> class.
        /// </summary>
        public JSONAPIPbxExtGetDataRequest()
            : base(APIRequestType.PbxExtGetData) { }
    }

    /// <summary>
    /// Object implementing JSONAPIMailToFaxInsertSender request
    /// </summary>
    public class JSONAPIMailToFaxInsertSenderRequest : JSONAPIRequest<JSONAPIMailToFax>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIMailToFaxInsertSenderRequest"/> class.
        /// </summary>
        public JSONAPIMailToFaxInsertSenderRequest()
            : base(APIRequestType.MailToFaxInsertSender) { }
    }

    /// <summary>
    /// Object implementing JSONAPIAbGetEntryList request
    /// </summary>
    public class JSONAPIAbGetEntryListRequest : JSONAPIRequest<JSONAPIAbEntryListReq>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIAbGetEntryListRequest"/> class.
        /// </summary>
        public JSONAPIAbGetEntryListRequest()
            : base(APIRequestType.AbGetEntryList) { }
    }

    /// <summary>
    /// (object, array) - Elenco dei formati disponibili.
    /// </summary>
    public class JSONAPIFaxFormats {

        /// <summary>
        /// (object, array) - Array di oggetti
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "faxFormats")]
        public System.Collections.Generic.List<JSONAPIFaxFormat> FaxFormats { get; set; }
    }

    /// <summary>
    /// (object, array) - (object) - Informazioni sul fax da wizard mail to fax
    /// </summary>
    public class JSONAPIFaxNumberDetail
    {

        /// <summary>
        /// (string) - Id del cliente owner del numero fax
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idCliente", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IdCliente { get; set; }

        /// <summary>
        /// (string) - Numero fax
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "number", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Number { get; set; }

        /// <summary>
        /// (string) - Email a cui vengono inviati i fax ricevuti dal numero.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "email", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// (string) - Id del formato definito nel campo formatLabel
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "formatId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FormatId { get; set; }

        /// <summary>
        /// (string) - Nome del formato file che verrà inviato per il riconoscimento ottico dei caratteri
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "formatLabel", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FormatLabel { get; set; }
    }

    /// <summary>
    /// (object) result of JSONAPIGetFaxesList
    /// </summary>
    public class JSONAPIGetFaxesListResponse
    {
        /// <summary>
        /// (string) - Id del cliente owner del numero fax
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idCliente", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IdCliente { get; set; }

        /// <summary>
        /// (string) - Numero fax
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "number", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Number { get; set; }

        /// <summary>
        /// (string) - n° risultati per pagina
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "numberOfResults", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NumberOfResults { get; set; }

        /// <summary>
        /// (string) - n° risultati totali
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "resultsPerPage", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ResultsPerPage { get; set; }

        /// <summary>
        /// (string) - n° di pagine
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "numberOfPages", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NumberOfPages { get; set; }

        /// <summary>
        /// (string) - Risultati da pagina
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "pageNumber", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string PageNumber { get; set; }

        /// <summary>
        /// (string) - Prefisso di mittenza dell’utente, il prefisso che identifica il mittente
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "senderPrefix", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string SenderPrefix { get; set; }

        /// <summary>
        /// (object, array) - Array di oggetti fax
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "faxesList", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public System.Collections.Generic.List<JSONAPIFaxFields> FaxesList { get; set; }
    }

    /// <summary>
    /// (object) -  Informazioni sulla richiesta di lista della rubrica da API
    /// </summary>
    public class JSONAPIAbEntryListReq
    {
        /// <summary>
        /// (string) - Id del cliente proprietario della rubrica (dal campo idRow dell’array result di api/user)
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idCliente", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IdCliente { get; set; }

        /// <summary>
        /// (string, optional) - Id della rubrica. Se non viene inserito si considera liveGW
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "abId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string AbId { get; set; }

        /// <summary>
        /// (string, optional) - Cerca per numero completo
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "numberToSearch", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NumberToSearch { get; set; }

        /// <summary>
        /// (string, optional) - Cerca per numero troncato, n° massimo di cifre che verranno considerate nella ricerca (filtro implicito)
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "shortNumberToSearch", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ShortNumberToSearch { get; set; }

        /// <summary>
        /// (string, optional) - Cerca per nome, cognome, e-mail, nickname, ditta
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "entryDataToSearch", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string EntryDataToSearch { get; set; }

        /// <summary>
        /// (string, optional) - Numero di risultati per pagina. 
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "resultsPerPage", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ResultsPerPage { get; set; }

        /// <summary>
        /// (string, optional) - Numero di pagina da cui partire
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "startFromPage", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string StartFromPage { get; set; }

        /// <summary>
        /// (string, optional) - nome - cognome - url - ditta - idRow
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "orderBy", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string OrderBy { get; set; }
    }

    /// <summary>
    /// (object) -  Info about getNumberList notification
    /// </summary>
    public class JSONAPINumbersGetListReq
    {
        /// <summary>
        /// (string) - Id del cliente
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "idCliente", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IdCliente { get; set; }

        /// <summary>
        /// (string, optional) - Id della categoria numeri da filtrare
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "numberTypeId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NumberTypeId { get; set; }
    }

    /// <summary>
    /// Json response to the avalable extensions notification
    /// </summary>
    public class JSONAvailableExtensionsResponse : JSONRequest<System.Collections.Generic.List<JSONExtension>>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAvailableExtensionsResponse"/> class.
        /// </summary>
        public JSONAvailableExtensionsResponse()
            : base(RequestType.Vpbx_ext_list) { }
    }

    /// <summary>
    /// Json response to the preference client saved notification
    /// </summary>
    public class JSONPreferenceClientSavedResponse : JSONRequest<JSONPreferenceValues>
    {
        /// <summary>
        /// Binds this payload type to RequestType.Preferences_client_saved. The request type is
        /// fixed per class and is not chosen by the caller.
        /// </summary>
        public JSONPreferenceClientSavedResponse()
            : base(RequestType.Preferences_client_saved) { }
    }

    /// <summary>
    /// Json response to the contact image updated notification
    /// </summary>
    public class JSONContactImageUpdatedNotificationResponse : JSONRequest<JSONContactImage>
    {
        /// <summary>
        /// Binds JSONContactImage to RequestType.Contact_image_update. Contact_get_image is a
        /// different type, so the two image classes cannot be swapped.
        /// </summary>
        public JSONContactImageUpdatedNotificationResponse()
            : base(RequestType.Contact_image_update) { }
    }

    /// <summary>
    /// Json response to the hold call notification
    /// </summary>
    public class JSONCallHoldedResponse : JSONRequest<JSONCall>
    {
        /// <summary>
        /// Binds JSONCall to RequestType.Vpbx_call_holded. The same payload type is shared with the
        /// unpark and reminder classes, and only the request type tells them apart.
        /// </summary>
        public JSONCallHoldedResponse()
            : base(RequestType.Vpbx_call_holded) { }
    }

    /// <summary>
    /// Json response to the unpark call notification
    /// </summary>
    public class JSONCallUnParkedResponse : JSONRequest<JSONCall>
    {
        /// <summary>
        /// Binds JSONCall to RequestType.Vpbx_call_unparked. The payload shape matches the hold and
        /// reminder responses.
        /// </summary>
        public JSONCallUnParkedResponse()
            : base(RequestType.Vpbx_call_unparked) { }
    }

    /// <summary>
    /// Json response to the call reminder notification
    /// </summary>
    public class JSONCallReminderResponse : JSONRequest<JSONCall>
    {
        /// <summary>
        /// Binds JSONCall to RequestType.Vpbx_call_reminder. Picking the wrong class for an
        /// incoming call notification changes only the request type, not the data.
        /// </summary>
        public JSONCallReminderResponse()
            : base(RequestType.Vpbx_call_reminder) { }
    }

    /// <summary>
    /// Empty contact request
    /// </summary>
    public class JSONContactsListRequest : JSONEmptyRequest
    {
        /// <summary>
        /// Contacts_request carries no payload, hence the JSONEmptyRequest base instead of a
        /// generic JSONRequest.
        /// </summary>
        public JSONContactsListRequest()
            : base(RequestType.Contacts_request) { }
    }

    /// <summary>
    /// Object for a json global preference get value request
    /// </summary>
    public class JSONGlobalPreferenceGetValueRequest : JSONRequest<JSONGlobalPreferenceBase> {

        /// <summary>
        /// Initializes a new instance of the <see cref="JSONGlobalPreferenceGetValueRequest"/> class.
        /// </summary>
        public JSONGlobalPreferenceGetValueRequest() : base(RequestType.Preferences_global_get_value) { }
    }

    /// <summary>
    /// temporal data generic object
    /// </summary>
    public class JSONTemporalData {

        /// <summary>
        /// (string) start date to variate time queries
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "from_date")]
        public string StartDate { get; set; }

        /// <summary>
        /// (string) current cti config name optional
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [JsonProperty(Order = 2, PropertyName = "cti_name", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]		
        public string CTI { get; set; }

        /// <summary>
        /// (string) current conference id  optional
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [JsonProperty(Order = 3, PropertyName = "id_room", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]		
        public string RoomID { get; set; }
    }

    /// <summary>
    /// Object implementing JSONAPINumberGetCf response
    /// </summary>
    public class JSONAPINumberGetCfResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPINumberGetCfResponse"/> class.
        /// </summary>
        public JSONAPINumberGetCfResponse()
            : base(APIRequestType.NumberGetCf) { }
    }

    /// <summary>
    /// Object implementing JSONAPIMailToFaxSetSenderData response
    /// </summary>
    public class JSONAPIMailToFaxSetSenderDataResponse : JSONAPIRequest<JSONBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIMailToFaxSetSenderDataResponse"/> class.
        /// </summary>
        public JSONAPIMailToFaxSetSenderDataResponse()
            : base(APIRequestType.MailToFaxSetSenderData) { }
    }

    /// <summary>
    /// Object implementing JSONAPIPbxExtSetData request
    /// </summary>
    public class JSONAPIPbxExtSetDataRequest : JSONAPIRequest<JSONAPIPbxExtGetData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIPbxExtSetDataRequest"/> class.
        /// </summary>
        public JSONAPIPbxExtSetDataRequest()
            : base(APIRequestType.PbxExtSetData) { }
    }

    /// <summary>
    /// Object implementing JSONAPIFaxToMailSetNumberData request
    /// </summary>
    public class JSONAPIFaxToMailSetNumberDataRequest : JSONAPIRequest<JSONAPIFaxNumberDetail>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSONAPIFaxToMailSetNumberDataRequest"/> class.
        /// </summary>
        public JSONAPIFaxToMailSetNumberDataRequest()
            : base(APIRequestType.FaxToMailSetNumberData) { }
    }

    /// <summary>
    /// Get type details of JSONAPIAbGetType
    /// </summary>
    public class JSONAPIAbGetType
    {
        /// <summary>
        /// (string) - ID della rubrica
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "typeId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string TypeId { get; set; }

        /// <summary>
        /// (string) - Nome della rubrica
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "typeLabel", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string TypeLabel { get; set; }
    }

    /// <summary>
    /// List of JSONAPIAbList item
    /// </summary>
    public class JSONAPIAbName {
        /// <summary>
        /// (string) - ID della rubrica
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "abId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string AbId { get; set; }

        /// <summary>
        /// (string) - Nome della rubrica
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "abName", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string AbName { get; set; }

        /// <summary>
        /// Gets the hash (id).
        /// </summary>
        public string Hash
        {
            // Returns AbId unchanged, so the hash is null whenever AbId is null, and two address
            // books with the same abId share one hash.
            get { return this.AbId; }
        }
    }

    /// <summary>
    /// (object) Result of JSONAPIGetCdrDetailsList method
    /// </summary>
    public class JSONAPICdrDetailsListResponse {
        /// <summary>
        /// (string) - Numero di risultati presenti
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "numberOfResults", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string NumberOfResults { get; set; }

        /// <summary>
        /// (string) - Numero di risultati per pagina
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "resultsPerPage", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ResultsPerPage { get; set; }

        /// <summary>
        /// (string) - Numero di risultati da partire da una determinata pagina
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "startFromPage", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string StartFromPage { get; set; }

        /// <summary>
        /// (string) - Numero della pagina corrente
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "pageNumber", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string PageNumber { get; set; }

        /// <summary>
        /// (string) - Numero per il quale vengono trovate le chiamate
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "number")]
        public string Number { get; set; }

        /// <summary>
        /// (string) - Tipo di chiamata
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "callType")]
        public string CallType { get; set; }

        /// <summary>
        /// (object) - Lista delle chiamate trovate
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "callsList", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public System.Collections.Generic.List<JSONAPICdrCallList> CallList { get; set; }
    }
}
