/*
 * Sends session-stamped requests for address books, call history, chat attachment downloads,
 * fax-to-mail and mail-to-fax settings, and call forwarding on numbers. Each public method copies
 * its arguments into a request body, posts it with SendRequest and hands the raw reply to
 * ManageReceivedJSON. That method matches the reply type to one of the private deserializers here
 * and raises ReceivedMessage with the result. Methods that return 1 pass their data to callers
 * only through that event. Those returning objects or success codes use the value
 * ManageReceivedJSON returns, and most of them check ReturnCode 200. GetCallListAsync alone posts
 * with SendRequestAsync, so its reply is handled later on the response callback.
 */
using System.Collections.Generic;
using BridaTix.Common;
using BridaTix.Common.JSON;

namespace BridaTix.API
{
    #region AbGetEntryDataTypes
    public partial class ConnectionApiManager
    {
        /// <summary>
        /// Requests the address-book entry data types. The return value is 1 whether or not the
        /// server answered, because SendRequest turns a transport failure into an empty reply and
        /// ManageReceivedJSON returns null for that without raising any event.
        /// </summary>
        public int AbGetDataTypes()
        {
            JSONAPIAbGetEntryDataTypesRequest request = new JSONAPIAbGetEntryDataTypesRequest();
            // SessionID is copied when the request is built, and it is null until a login reply
            // with code 200 has been processed.
            request.SessionID = SessionID;
            string rawJSON = SendRequest(request);
            // The deserialized reply is dropped here. By the time ManageReceivedJSON returns it
            // has already raised ReceivedMessage with it, so subscribers must be attached before
            // this call.
            ManageReceivedJSON(rawJSON);
            return 1;
        }
            
        private JSONAPIAbGetEntryDataTypesResponse ManageAbGetDataTypesResponse( JSONAPIData msgReceived)
        {
            // Reached from the AbGetEntryDataTypes case of the ManageReceivedJSON switch. The
            // other deserializers below that take a JSONAPIData work the same way, each bound to
            // its own reply type.
            return JSONHelper.JSONToObject<JSONAPIAbGetEntryDataTypesResponse>(msgReceived.ContentJSON);
        }
    }
    #endregion 

    #region Methods Class
    public partial class ConnectionApiManager
    {
        /// <summary>
        /// IDCliente defaults to 0 and is copied only when it is positive. A value of 0 or below
        /// leaves ClienteId at the request body's initial value, so AbGetList() and AbGetList(-5)
        /// send the same body.
        /// </summary>
        public int AbGetList(int IDCliente = 0)
        {
            JSONAPIAbGetListRequest request = new JSONAPIAbGetListRequest();
            request.SessionID = SessionID;
            if(IDCliente > 0)
                request.Body.ClienteId = IDCliente;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIAbGetListResponse ManageAbGetListResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIAbGetListResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// param must not be null, since every field is read from it. The search terms, page size,
        /// start page and ordering reach the server unchecked, and the page arrives as an
        /// AbGetEntryList event.
        /// </summary>
        public int AbGetEntryList(AbRequestFields param)
        {
            JSONAPIAbGetEntryListRequest request = new JSONAPIAbGetEntryListRequest();
            request.SessionID = SessionID;
            request.Body.IdCliente = param.IdCliente;
            request.Body.AbId = param.AbId;
            request.Body.NumberToSearch = param.NumberToSearch;
            request.Body.ShortNumberToSearch = param.ShortNumberToSearch;
            request.Body.EntryDataToSearch = param.EntryDataToSearch;
            request.Body.ResultsPerPage = param.ResultsPerPage;
            request.Body.StartFromPage = param.StartFromPage;
            request.Body.OrderBy = param.OrderBy;

            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIAbGetListEntryResponse ManageAbGetEntryListResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIAbGetListEntryResponse>(msgReceived.ContentJSON);
        }
    }
    #endregion

    #region Methods CallHistory
    public partial class ConnectionApiManager
    {
        /// <summary>
        /// Unlike the other senders here, this posts with SendRequestAsync and returns 1 as soon as
        /// the body is written. The CdrDetailsGetList reply is parsed later in
        /// GetResponseAsyncCallback, so its ReceivedMessage event fires on a thread-pool thread and
        /// carries no additional options.
        /// </summary>
        public int GetCallListAsync(CallListRequestFields param)
        {
            JSONAPICdrDetailsGetListRequest request = new JSONAPICdrDetailsGetListRequest();
            request.SessionID = SessionID;
            request.Body.CallType = param.CallType;
            request.Body.IdCliente = param.IdCliente;
            request.Body.Number = param.Number;
            request.Body.DateFrom = param.DateFrom;
            request.Body.DateTo = param.DateTo;
            request.Body.ResultsPerPage = param.ResultsPerPage;
            request.Body.StartFromPage = param.StartFromPage;
            // The string SendRequestAsync returns is ignored; it is "" on every path.
            SendRequestAsync(request);
            return 1;
        }

        /// <summary>
        /// Asks for call records keyed by param.LastCdrID, reusing the CallType, IdCliente and
        /// Number filters but not the dates or the paging. Returns the deserialized reply, which
        /// has also gone out through ReceivedMessage. The result is null when the request failed or
        /// when the last message in the reply did not deserialize to
        /// JSONAPIGetCdrDetailsListResponse, so callers must check for null.
        /// </summary>
        public JSONAPIGetCdrDetailsListResponse GetLastCallsHistory(CallListRequestFields param)
        {
            JSONAPINumbersGetListFromCDRIDRequest request = new JSONAPINumbersGetListFromCDRIDRequest();
            request.SessionID = SessionID;
            request.Body.CallType = param.CallType;
            request.Body.IdCliente = param.IdCliente;
            request.Body.Number = param.Number;
            request.Body.CdrID = param.LastCdrID;
            string rawJSON = SendRequest(request);
            return ManageReceivedJSON(rawJSON) as JSONAPIGetCdrDetailsListResponse;
        }

        private JSONAPIGetCdrDetailsListResponse ManageGetCdrDetailsListResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIGetCdrDetailsListResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// CdrDetailsGetList and CdrDetailsGetListFromId replies share
        /// JSONAPIGetCdrDetailsListResponse. Event subscribers therefore see the results of
        /// GetCallListAsync and GetLastCallsHistory in the same shape, told apart only by the
        /// Command value.
        /// </summary>
        private JSONAPIGetCdrDetailsListResponse ManageNumbersGetListCdrIDFromResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIGetCdrDetailsListResponse>(msgReceived.ContentJSON);
        }
    }
    #endregion 

    #region BridaTix Chat 
    public partial class ConnectionApiManager
    {
        /// <summary>
        /// Both file sizes are sent as strings, the real size and the encrypted one in separate
        /// fields. Returns the reply Body only when the last message is a JSONAPIAttachmentResponse
        /// with ReturnCode 200; any other code, a failed request or an unparsable reply gives null.
        /// ReceivedMessage for IMMsgDownloadBinary has already fired by then, whatever the code.
        /// </summary>
        public JSONAPIFileData GetChatAttachmentDownload(string roomID, string messageID, string fileName, string fileHash, string realFileSize, string encryptedFileSize)
        {
            JSONAPIFileData result = null;
            JSONAPIAttachmentRequest request = new JSONAPIAttachmentRequest();
            request.SessionID = SessionID;
            request.Body.RoomID = roomID;
            request.Body.MessageID = messageID;
            request.Body.FileName = fileName;
            request.Body.FileHash = fileHash;
            request.Body.RealFileSize = realFileSize;
            request.Body.FileSize = encryptedFileSize;
            string rawJSON = SendRequest(request);
            JSONAPIAttachmentResponse msgReceived = ManageReceivedJSON(rawJSON) as JSONAPIAttachmentResponse;
            if (msgReceived != null && msgReceived.ReturnCode == 200)
            {
                result = msgReceived.Body;
            }
            return result;
        }

        /// <summary>
        /// Public, unlike the other deserializers, yet still reached from the IMMsgDownloadBinary
        /// case of ManageReceivedJSON.
        /// </summary>
        public JSONAPIAttachmentResponse ManageChatAttachmentDownloadResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIAttachmentResponse>(msgReceived.ContentJSON);
        }
    }
    #endregion 

    #region FAX
    public partial class ConnectionApiManager
    {
        /// <summary>
        /// Like the other fax calls that return 1, the format list reaches callers only as a
        /// FaxToMailGetFormats event.
        /// </summary>
        public int GetFaxFormats()
        {
            JSONAPIFaxToMailGetFormatsRequest request = new JSONAPIFaxToMailGetFormatsRequest();
            request.SessionID = SessionID;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIFaxToMailGetFormatsResponse ManageFaxToMailGetFormatsResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIFaxToMailGetFormatsResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Sends a FaxToMailGetNumbers request, which is distinct from the FaxToMailGetNumbersList
        /// request that GetFaxNumbersList sends. Each reply has its own switch case and its own
        /// response type.
        /// </summary>
        public int GetFaxNumbers()
        {
            JSONAPIFaxToMailGetNumbersRequest request = new JSONAPIFaxToMailGetNumbersRequest();
            request.SessionID = SessionID;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIFaxToMailGetNumbersResponse ManageFaxToMailGetNumbersResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIFaxToMailGetNumbersResponse>(msgReceived.ContentJSON);
        }

        public int GetFaxNumbersList()
        {
            JSONAPIFaxToMailGetNumbersListRequest request = new JSONAPIFaxToMailGetNumbersListRequest();
            request.SessionID = SessionID;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIFaxToMailGetNumbersListResponse ManageFaxToMailGetNumbersListResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIFaxToMailGetNumbersListResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// number is copied as given; a null or empty value is not rejected before sending.
        /// </summary>
        public int GetFaxNumberData(string number)
        {
            JSONAPIFaxToMailGetNumberDataRequest request = new JSONAPIFaxToMailGetNumberDataRequest();
            request.SessionID = SessionID;
            request.Body.Number = number;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIFaxToMailGetNumberDataResponse ManageFaxToMailGetNumberDataResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIFaxToMailGetNumberDataResponse>(msgReceived.ContentJSON);
        }

        public int SetFaxNumberData(FaxToMailFields param)
        {
            JSONAPIFaxToMailSetNumberDataRequest request = new JSONAPIFaxToMailSetNumberDataRequest();
            request.SessionID = SessionID;
            request.Body.IdCliente = param.IdCliente;
            request.Body.Number = param.Number;
            request.Body.Email = param.Email;
            // FormatId is sent as its ToString text, so an int 3 goes out as "3".
            request.Body.FormatId = param.FormatId.ToString();
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIFaxToMailSetNumberDataResponse ManageFaxToMailSetNumberDataResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIFaxToMailSetNumberDataResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Dates, sender prefix and paging values are copied without range checks, and the page
        /// arrives as a FaxToMailGetFaxesList event.
        /// </summary>
        public int GetFaxesList(FaxToMailRequestFields param)
        {
            JSONAPIFaxToMailGetFaxesListRequest request = new JSONAPIFaxToMailGetFaxesListRequest();
            request.SessionID = SessionID;
            request.Body.IdCliente = param.IdCliente;
            request.Body.Number = param.Number;
            request.Body.DateFrom = param.DateFrom;
            request.Body.DateTo = param.DateTo;
            request.Body.SenderPrefix = param.SenderPrefix;
            request.Body.ResultsPerPage = param.ResultsPerPage;
            request.Body.StartFromPage = param.StartFromPage;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIFaxToMailGetFaxesListResponse ManageFaxToMailGetFaxesListResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIFaxToMailGetFaxesListResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Whether the delete succeeded shows only in the FaxToMailDeleteFaxDocument event. This
        /// method returns 1 even when the server refuses or the request fails.
        /// </summary>
        public int DeleteFaxDocument(int FaxId)
        {
            JSONAPIFaxToMailDeleteFaxDocumentRequest request = new JSONAPIFaxToMailDeleteFaxDocumentRequest();
            request.SessionID = SessionID;
            request.Body.FaxId = FaxId;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIDeleteFaxDocumentResponse ManageFaxToMailDeleteFaxDocumentResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIDeleteFaxDocumentResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Only FaxId goes into the request body. FaxID and ActionType travel instead in the
        /// event's AdditionalOptions, so the subscriber handling the FaxToMailGetFaxDocument reply
        /// knows which fax it belongs to and which action the caller asked for.
        /// </summary>
        public int GetFaxDocument(int FaxId, string actionType)
        {
            JSONAPIGetFaxDocumentRequest request = new JSONAPIGetFaxDocumentRequest();
            request.SessionID = SessionID;
            request.Body.FaxId = FaxId;
            string rawJSON = SendRequest(request);
            Dictionary<string, string> additionalOptions = new Dictionary<string, string>();
            // FaxId is stored as decimal text, so 42 becomes "42". A null actionType is kept as a
            // null value, which Dictionary accepts.
            additionalOptions.Add("FaxID", FaxId.ToString());
            additionalOptions.Add("ActionType", actionType);
            ManageReceivedJSON(rawJSON, additionalOptions);
            return 1;
        }

        private JSONAPIGetFaxDocumentResponse ManageFaxToMailGetFaxDocumentResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIGetFaxDocumentResponse>(msgReceived.ContentJSON);
        }
    }
    #endregion

    #region MailToFax 

    public partial class ConnectionApiManager
    {
        public int MailToFaxGetSenders()
        {
            JSONAPIMailToFaxGetSendersListRequest request = new JSONAPIMailToFaxGetSendersListRequest();
            request.SessionID = SessionID;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIMailToFaxGetSendersListResponse ManageMailToFaxGetSendersResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIMailToFaxGetSendersListResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// The number and email are sent as given, and the outcome arrives as a
        /// MailToFaxInsertSender event.
        /// </summary>
        public int MailToFaxInsertSender(string number, string email)
        {
            JSONAPIMailToFaxInsertSenderRequest request = new JSONAPIMailToFaxInsertSenderRequest();
            request.SessionID = SessionID;
            request.Body.Number = number;
            request.Body.Email = email;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIMailToFaxInsertSenderResponse ManageMailToFaxInsertSenderResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIMailToFaxInsertSenderResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// MailToFaxId is a string and is copied into the lower-case mailToFaxId body field,
        /// alongside the number and email.
        /// </summary>
        public int MailToFaxSetSenderData(string MailToFaxId, string number, string email)
        {
            JSONAPIMailToFaxSetSenderDataRequest request = new JSONAPIMailToFaxSetSenderDataRequest();
            request.SessionID = SessionID;
            request.Body.mailToFaxId = MailToFaxId;
            request.Body.Number = number;
            request.Body.Email = email;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIMailToFaxSetSenderDataResponse ManageMailToFaxSetSenderDataResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIMailToFaxSetSenderDataResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// The delete request names the sender by number and email together; no MailToFaxId is
        /// sent.
        /// </summary>
        public int MailToFaxDeleteSender(string number, string email)
        {
            JSONAPIMailToFaxDeleteSenderRequest request = new JSONAPIMailToFaxDeleteSenderRequest();
            request.SessionID = SessionID;
            request.Body.Number = number;
            request.Body.Email = email;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIMailToFaxDeleteSenderResponse ManageMailToFaxDeleteSenderResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIMailToFaxDeleteSenderResponse>(msgReceived.ContentJSON);
        }
    }
    #endregion

    #region NumberCallForwarding

    public partial class ConnectionApiManager
    {
        /// <summary>
        /// Always returns a CallNumberForwardingFields. On a failed request, a reply of another
        /// type or a code other than 200, it is a freshly constructed object with default values,
        /// so such a result also stands for a failed lookup.
        /// </summary>
        public CallNumberForwardingFields GetCallForwarding4Number(string number)
        {
            JSONAPINumberGetCfRequest request = new JSONAPINumberGetCfRequest();
            request.SessionID = SessionID;
            request.Body.Number = number;
            string rawJSON = SendRequest(request);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(rawJSON);
            // The as cast gives null for a missing or differently typed reply, and
            // ManageNumberCfGetResponse treats that null as code 0.
            JSONAPINumberGetCfResponse received = msgReceived as JSONAPINumberGetCfResponse;
            return ManageNumberCfGetResponse(received);
        }

        /// <summary>
        /// Sends the four modes (Backup, Busy, NoAnswer, Unconditional) together, each with its Num
        /// and Vm companions. Returns 1 only when the reply parses as JSONAPINumberSetCfResponse
        /// with ReturnCode 200, and 0 otherwise.
        /// </summary>
        public int SetCallForwarding4Number(CallNumberForwardingFields param)
        {
            JSONAPINumberSetCfRequest request = new JSONAPINumberSetCfRequest();
            request.SessionID = SessionID;
            request.Body.Number = param.Number;
            request.Body.Backup = param.Backup;
            request.Body.BackupNum = param.BackupNum;
            request.Body.BackupVm = param.BackupVM;
            request.Body.Busy = param.Busy;
            request.Body.BusyNum = param.BusyNum;
            request.Body.BusyVm = param.BusyVM;
            request.Body.NoAnswer = param.NoAnswer;
            request.Body.NoAnswerNum = param.NoAnswerNum;
            request.Body.NoAnswerVm = param.NoAnswerVM;
            request.Body.Unconditional = param.Unconditional;
            request.Body.UnconditionalNum = param.UnconditionalNum;
            request.Body.UnconditionalVm = param.UnconditionalVM;
            string rawJSON = SendRequest(request);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(rawJSON);
            JSONAPINumberSetCfResponse received = msgReceived as JSONAPINumberSetCfResponse;
            int result = 0;
            // A missing reply counts as code 0. For example, code 200 gives 1, while 0 or 500 fall
            // through the switch and leave result at 0.
            int returnCode = received == null ? 0 : received.ReturnCode;
            switch (returnCode)
            {
                case 200:
                    result = 1;
                    break;
            }
            return result;
        }

        /// <summary>
        /// The number list arrives as a NumbersGetList event; the return value carries no data.
        /// </summary>
        public int GetNumbersList()
        {
            JSONAPINumbersGetListRequest request = new JSONAPINumbersGetListRequest();
            request.SessionID = SessionID;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        /// <summary>
        /// Sends a separate request for the call-forwarding number list, whose reply goes through
        /// the NumbersGetListForCf case.
        /// </summary>
        public int GetNumbersForCallForwarding()
        {
            JSONAPIGetListForCfRequest request = new JSONAPIGetListForCfRequest();
            request.SessionID = SessionID;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIGetListForCfResponse ManageGetListForCfResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIGetListForCfResponse>(msgReceived.ContentJSON);
        }

        private JSONAPINumbersGetListResponse ManageNumbersGetListResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPINumbersGetListResponse>(msgReceived.ContentJSON);
        }

        private JSONAPINumberGetCfResponse ManageGetCfForNumberResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPINumberGetCfResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Reached from the NumberSetCf case; SetCallForwarding4Number casts this object back to
        /// read its ReturnCode.
        /// </summary>
        private JSONAPINumberSetCfResponse ManageSetCfForNumberResponse(JSONAPIData msgReceived)
        {
            JSONAPINumberSetCfResponse result = JSONHelper.JSONToObject<JSONAPINumberSetCfResponse>(msgReceived.ContentJSON);
            int returnCode = result.ReturnCode;
            return result;
        }

        /// <summary>
        /// Called directly by GetCallForwarding4Number, not from the dispatch switch. Copies all
        /// thirteen fields only on code 200, mapping the response's Vm-suffixed fields to the
        /// VM-suffixed ones. response.Body must be non-null whenever the code is 200.
        /// </summary>
        private CallNumberForwardingFields ManageNumberCfGetResponse(JSONAPINumberGetCfResponse response)
        {
            CallNumberForwardingFields result = new CallNumberForwardingFields();
            int returnCode = response == null ? 0 : response.ReturnCode;
            if (returnCode == 200)
            {
                result.Number = response.Body.Number;
                result.Backup = response.Body.Backup;
                result.BackupNum = response.Body.BackupNum;
                result.BackupVM = response.Body.BackupVm;
                result.Busy = response.Body.Busy;
                result.BusyNum = response.Body.BusyNum;
                result.BusyVM = response.Body.BusyVm;
                result.NoAnswer = response.Body.NoAnswer;
                result.NoAnswerNum = response.Body.NoAnswerNum;
                result.NoAnswerVM = response.Body.NoAnswerVm;
                result.Unconditional = response.Body.Unconditional;
                result.UnconditionalNum = response.Body.UnconditionalNum;
                result.UnconditionalVM = response.Body.UnconditionalVm;
            }

            return result;
        }
    }
    #endregion
}
