/*
 * Reads and writes PBX extension settings: the extension list, call forwarding (all modes at once
 * or one mode at a time), general extension data and voicemail data. Each request carries the
 * current SessionID and is posted with SendRequest. ManageReceivedJSON then routes each reply by
 * type to one of the private deserializers here and raises ReceivedMessage. Getters that return
 * objects pass the reply through a converter that copies fields only on ReturnCode 200 and
 * otherwise returns a freshly built object. Setters other than SetPbxExtData return 1 only for a
 * JSONAPIPbxSetCfResponse with code 200, and 0 otherwise.
 */
using BridaTix.Common;
using BridaTix.Common.JSON;

namespace BridaTix.API
{
    public partial class ConnectionApiManager : IConnectionApiManager
    {
        #region Additional Methods
        /// <summary>
        /// Both ids are sent as strings without parsing, and the extension list arrives only as a
        /// PbxExtGetList event.
        /// </summary>
        public int GetPbxExtensions(string idPbx, string idCliente)
        {
            JSONAPIPbxExtGetListRequest request = new JSONAPIPbxExtGetListRequest();
            request.SessionID = SessionID;
            request.Body.IDCliente = idCliente;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIPbxExtGetListResponse ManageGetPbxExtListResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxExtGetListResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Returns null when ManageReceivedJSON gives nothing, that is, when the request failed or
        /// the reply's last message had no handler. Otherwise IdPbx and ExtNum are overwritten from
        /// the arguments, so they are set even on a non-200 reply whose other fields stay default;
        /// idPbx "12" and extNum "201" give IdPbx 12 and ExtNum 201. Convert.ToInt32 throws
        /// FormatException for non-numeric text and returns 0 for null.
        /// </summary>
        public CallPbxForwardingFields GetPbxExtCallForwarding(string idPbx, string extNum)
        {
            CallPbxForwardingFields result = null;
            JSONAPIPbxExtGetCfRequest request = new JSONAPIPbxExtGetCfRequest();
            request.SessionID = SessionID;
            request.Body.ExtNum = extNum;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(rawJSON);
            if (msgReceived != null)
            {
                // A reply of another type casts to null, which the converter handles as code 0.
                JSONAPIPbxExtGetCfResponse response = msgReceived as JSONAPIPbxExtGetCfResponse;
                result = ManagePbxExtCfGetResponse(response);
                result.IdPbx = System.Convert.ToInt32(idPbx);
                result.ExtNum = System.Convert.ToInt32(extNum);
            }
            return result;
        }

        /// <summary>
        /// Never returns null, because ManagePbxExtGetDataResponse always builds an object. If
        /// IDPbx came back null, as it may after a failed or non-200 reply, it is filled from
        /// idPbx, so the object still names its PBX when it is later passed to SetPbxExtData.
        /// </summary>
        public JSONAPIPbxExtGetData GetPbxExtData(string idPbx, string extNum)
        {
            JSONAPIPbxExtGetDataRequest req = new JSONAPIPbxExtGetDataRequest();
            req.SessionID = SessionID;
            req.Body.ExtNum = extNum;
            req.Body.IDPbx = idPbx;
            string res = SendRequest(req);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(res);
            JSONAPIPbxGetPbxExtGetDataResponse resp = msgReceived as JSONAPIPbxGetPbxExtGetDataResponse;            
            JSONAPIPbxExtGetData result = ManagePbxExtGetDataResponse(resp);
            if (result.IDPbx == null )
            {
                result.IDPbx = idPbx;
            }
            return result;
        }

        /// <summary>
        /// The body uses IdPbx casing here, unlike the IDPbx of the other extension requests. Never
        /// returns null: a failed or non-200 reply yields a freshly built JSONAPIVoiceMailData with
        /// default values.
        /// </summary>
        public JSONAPIVoiceMailData GetPbxExtVoiceMailData(string idPbx, string extNum)
        {
            JSONAPIPbxExtVoicemailGetDataRequest req = new JSONAPIPbxExtVoicemailGetDataRequest();
            req.SessionID = SessionID;
            req.Body.ExtNum = extNum;
            req.Body.IdPbx = idPbx;
            string res = SendRequest(req);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(res);
            JSONAPIPbxExtVoiceMailGetDataResponse resp = msgReceived as JSONAPIPbxExtVoiceMailGetDataResponse;
            return ManagePbxExtGetVoiceMailDataResponse(resp);
        }

        /// <summary>
        /// Reached from the PbxExtGetCf case; GetPbxExtCallForwarding casts the result back.
        /// </summary>
        private JSONAPIPbxExtGetCfResponse ManageGetPbxExtCfResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxExtGetCfResponse>(msgReceived.ContentJSON);
        }

        #region FollowMe
        /// <summary>
        /// Unlike GetPbxExtCallForwarding, a missing reply is not checked here. The cast yields
        /// null, the converter returns a default object, and IdPbx and ExtNum are still set from
        /// the arguments. The shared converter accepts the FollowMe response type as a
        /// JSONAPIRequest&lt;JSONAPIPbxCf&gt;.
        /// </summary>
        public CallPbxForwardingFields GetPbxExtCfFollowMe(string idPbx, string extNum)
        {
            JSONAPIPbxExtGetCfFollowMeRequest request = new JSONAPIPbxExtGetCfFollowMeRequest();
            request.SessionID = SessionID;
            request.Body.ExtNum = extNum;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(rawJSON);
            JSONAPIPbxExtGetCfFollowMeResponse response = msgReceived as JSONAPIPbxExtGetCfFollowMeResponse;
            CallPbxForwardingFields result = ManagePbxExtCfGetResponse(response);
            result.IdPbx = System.Convert.ToInt32(idPbx);
            result.ExtNum = System.Convert.ToInt32(extNum);
            return result;
        }

        private JSONAPIPbxExtGetCfFollowMeResponse ManageGetPbxExtCfFollowMeResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxExtGetCfFollowMeResponse>(msgReceived.ContentJSON);
        }
        #endregion

        #region Unconditional
        /// <summary>
        /// Returns 1 once sent; the unconditional-forwarding data arrives only as a
        /// PbxExtGetCfUnconditional event.
        /// </summary>
        public int GetPbxExtCfUnconditional(string idPbx, string extNum)
        {
            JSONAPIPbxExtGetCfUnconditionalRequest request = new JSONAPIPbxExtGetCfUnconditionalRequest();
            request.SessionID = SessionID;
            request.Body.ExtNum = extNum;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIPbxExtGetCfUnconditionalResponse ManageGetPbxExtCfUnconditionalResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxExtGetCfUnconditionalResponse>(msgReceived.ContentJSON);
        }
        #endregion

        #region Busy
        /// <summary>
        /// Follows the same pattern for busy forwarding; the data arrives only as a PbxExtGetCfBusy
        /// event.
        /// </summary>
        public int GetPbxExtCfBusy(string idPbx, string extNum)
        {
            JSONAPIPbxExtGetCfBusyRequest request = new JSONAPIPbxExtGetCfBusyRequest();
            request.SessionID = SessionID;
            request.Body.ExtNum = extNum;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIPbxExtGetCfBusyResponse ManageGetPbxExtCfBusyResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxExtGetCfBusyResponse>(msgReceived.ContentJSON);
        }
        #endregion

        #region NoAnswer
        /// <summary>
        /// Follows the same pattern for no-answer forwarding; the data arrives only as a
        /// PbxExtGetCfNoAnswer event.
        /// </summary>
        public int GetPbxExtCfNoAnswer(string idPbx, string extNum)
        {
            JSONAPIPbxExtGetCfNoAnswerRequest request = new JSONAPIPbxExtGetCfNoAnswerRequest();
            request.SessionID = SessionID;
            request.Body.ExtNum = extNum;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIPbxExtGetCfNoAnswerResponse ManageGetPbxExtCfNoAnswerResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxExtGetCfNoAnswerResponse>(msgReceived.ContentJSON);
        }
        #endregion

        #region Backup
        /// <summary>
        /// Follows the same pattern for backup forwarding; the data arrives only as a
        /// PbxExtGetCfBackup event.
        /// </summary>
        public int GetPbxExtCfBackup(string idPbx, string extNum)
        {
            JSONAPIPbxExtGetCfBackupRequest request = new JSONAPIPbxExtGetCfBackupRequest();
            request.SessionID = SessionID;
            request.Body.ExtNum = extNum;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        } 

        private JSONAPIPbxExtGetCfBackupResponse ManageGetPbxExtCfBackupResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxExtGetCfBackupResponse>(msgReceived.ContentJSON);
        }
        #endregion 
            
        /// <summary>
        /// Sends all five modes, including FollowMe, which has a number but no Vm field. The int
        /// ids are turned back into strings (IdPbx 12 goes out as "12"), so a value read by
        /// GetPbxExtCallForwarding can be sent back unchanged.
        /// </summary>
        public int SetCallForwarding4Pbx(CallPbxForwardingFields param)
        {
            JSONAPIPbxExtSetCfRequest request = new JSONAPIPbxExtSetCfRequest();
            request.SessionID = SessionID;
            request.Body.IDPbx = param.IdPbx.ToString();
            request.Body.ExtNum = param.ExtNum.ToString();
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
            request.Body.FollowMe = param.FollowMe;
            request.Body.FollowMeNum = param.FollowMeNum;

            string rawJSON = SendRequest(request);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(rawJSON);
            JSONAPIPbxSetCfResponse received = msgReceived as JSONAPIPbxSetCfResponse;
            int result = 0;

            // A null or differently typed reply counts as code 0; only 200 sets result to 1.
            switch (received == null ? 0 : received.ReturnCode)
            {
                case 200:
                    result = 1;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Sends only the ids and the FollowMe pair; the other modes held in param are not sent.
        /// </summary>
        public int SetPbxExtCfFollowMe(CallPbxForwardingFields param)
        {
            JSONAPIPbxExtSetCfFollowMeRequest request = new JSONAPIPbxExtSetCfFollowMeRequest();
            request.SessionID = SessionID;
            request.Body.IDPbx = param.IdPbx.ToString();
            request.Body.ExtNum = param.ExtNum.ToString();
            request.Body.FollowMe = param.FollowMe;
            request.Body.FollowMeNum = param.FollowMeNum;
            string rawJSON = SendRequest(request);
            IJSONAPIRequest msgReceived = ManageReceivedJSON(rawJSON);
            JSONAPIPbxSetCfResponse received = msgReceived as JSONAPIPbxSetCfResponse;
            int result = 0;
            switch (received == null ? 0 : received.ReturnCode)
            {
                case 200:
                    result = 1;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Takes a JSONAPIPbxCf, whose ids are copied as they are with no conversion, unlike the
        /// CallPbxForwardingFields setters. Only the Unconditional triple is sent.
        /// </summary>
        public int SetPbxExtCfUnconditional(JSONAPIPbxCf param)
        {
            JSONAPIPbxExtSetCfUnconditionalRequest request = new JSONAPIPbxExtSetCfUnconditionalRequest();
            request.SessionID = SessionID;
            request.Body.IDPbx = param.IDPbx;
            request.Body.ExtNum = param.ExtNum;
            request.Body.Unconditional = param.Unconditional;
            request.Body.UnconditionalNum = param.UnconditionalNum;
            request.Body.UnconditionalVm = param.UnconditionalVm;
            string rawJSON = SendRequest(request);
            JSONAPIPbxSetCfResponse received = ManageReceivedJSON(rawJSON) as JSONAPIPbxSetCfResponse;
            // Code 200 gives 1; code 403, a null reply or a reply of another type gives 0.
            return received != null && received.ReturnCode == 200 ? 1 : 0;
        }

        /// <summary>
        /// Works like SetPbxExtCfUnconditional for the NoAnswer triple, and its reply also maps
        /// through ManageSetCfForPbxResponse.
        /// </summary>
        public int SetPbxExtCfNoAnswer(JSONAPIPbxCf param)
        {
            JSONAPIPbxExtSetCfNoAnswerRequest request = new JSONAPIPbxExtSetCfNoAnswerRequest();
            request.SessionID = SessionID;
            request.Body.IDPbx = param.IDPbx;
            request.Body.ExtNum = param.ExtNum;
            request.Body.NoAnswer = param.NoAnswer;
            request.Body.NoAnswerNum = param.NoAnswerNum;
            request.Body.NoAnswerVm = param.NoAnswerVm;
            string rawJSON = SendRequest(request);
            JSONAPIPbxSetCfResponse received = ManageReceivedJSON(rawJSON) as JSONAPIPbxSetCfResponse;
            return received != null && received.ReturnCode == 200 ? 1 : 0;
        }

        /// <summary>
        /// Works like SetPbxExtCfUnconditional for the Backup triple, with the same 1-or-0 result
        /// rule.
        /// </summary>
        public int SetPbxExtCfBackup(JSONAPIPbxCf param)
        {
            JSONAPIPbxExtSetCfBackupRequest request = new JSONAPIPbxExtSetCfBackupRequest();
            request.SessionID = SessionID;
            request.Body.IDPbx = param.IDPbx;
            request.Body.ExtNum = param.ExtNum;
            request.Body.Backup = param.Backup;
            request.Body.BackupNum = param.BackupNum;
            request.Body.BackupVm = param.BackupVm;
            string rawJSON = SendRequest(request);
            JSONAPIPbxSetCfResponse received = ManageReceivedJSON(rawJSON) as JSONAPIPbxSetCfResponse;
            return received != null && received.ReturnCode == 200 ? 1 : 0;
        }

        /// <summary>
        /// Shared by the seven set reply types grouped in the ManageReceivedJSON switch, including
        /// PbxExtVoicemailSetData. That grouping is why SetPbxExtVoiceMailData can cast its reply
        /// to JSONAPIPbxSetCfResponse.
        /// </summary>
        private JSONAPIPbxSetCfResponse ManageSetCfForPbxResponse(JSONAPIData msgReceived)
        {
            JSONAPIPbxSetCfResponse result = JSONHelper.JSONToObject<JSONAPIPbxSetCfResponse>(msgReceived.ContentJSON);
            int returnCode = result.ReturnCode;
            return result;
        }

        #endregion

        #region Pbx Extensions Data

        /// <summary>
        /// Only IDPbx is sent, and the extensions data for that PBX arrives only as a
        /// PbxExtensionsGetData event.
        /// </summary>
        public int GetPbxExtensionsData(string idPbx)
        {
            JSONAPIPbxExtensionsGetDataRequest request = new JSONAPIPbxExtensionsGetDataRequest();
            request.SessionID = SessionID;
            request.Body.IDPbx = idPbx;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        private JSONAPIPbxGetPbxExtensionsGetDataResponse ManageGetPbxExtensionsDataResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxGetPbxExtensionsGetDataResponse>(msgReceived.ContentJSON);
        }
        
        /// <summary>
        /// Reached from the PbxExtVoicemailGetData case; GetPbxExtVoiceMailData casts the result
        /// back.
        /// </summary>
        private JSONAPIPbxExtVoiceMailGetDataResponse ManageGetVoiceMailDataResponse(JSONAPIData msgReceived)
        {
          
            return JSONHelper.JSONToObject<JSONAPIPbxExtVoiceMailGetDataResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Reached from the PbxExtGetData case; GetPbxExtData casts the result back.
        /// </summary>
        private JSONAPIPbxGetPbxExtGetDataResponse ManageGetPbxExtDataResponse(JSONAPIData msgReceived)
        {
            return JSONHelper.JSONToObject<JSONAPIPbxGetPbxExtGetDataResponse>(msgReceived.ContentJSON);
        }

        /// <summary>
        /// Takes the same JSONAPIPbxExtGetData type that GetPbxExtData returns, so a
        /// read-modify-write round trip sends all twelve fields back, ExtPassword included. Returns
        /// 1 whatever the reply says.
        /// </summary>
        public int SetPbxExtData(JSONAPIPbxExtGetData param)
        {
            JSONAPIPbxExtSetDataRequest request = new JSONAPIPbxExtSetDataRequest ();
            request.SessionID = SessionID;
            request.Body.IDPbx = param.IDPbx;
            request.Body.IDExt = param.IDExt;
            request.Body.ExtNum = param.ExtNum;
            request.Body.ExtPassword  = param.ExtPassword;
            request.Body.Name = param.Name;
            request.Body.Surname = param.Surname;
            request.Body.Email = param.Email;
            request.Body.Mobile = param.Mobile;
            request.Body.CallerId = param.CallerId;
            request.Body.RingTimeout = param.RingTimeout;
            request.Body.Twin = param.Twin;
            request.Body.CallWaiting = param.CallWaiting;
            string rawJSON = SendRequest(request);
            ManageReceivedJSON(rawJSON);
            return 1;
        }

        /// <summary>
        /// Sends only IdPbx, IdExt, VmPassword and Email. ExtNum, the names, VmStore and the
        /// Vm...FileName fields read by GetPbxExtVoiceMailData are not sent. Returns 1 only for a
        /// JSONAPIPbxSetCfResponse with code 200.
        /// </summary>
        public int SetPbxExtVoiceMailData(JSONAPIVoiceMailData param)
        {
            JSONAPIPbxExtVoicemailSetDataRequest request = new JSONAPIPbxExtVoicemailSetDataRequest();
            request.SessionID = SessionID;
            request.Body.IdPbx = param.IdPbx;
            request.Body.IdExt = param.IdExt;          
            request.Body.VmPassword = param.VmPassword;
            request.Body.Email = param.Email;
            string rawJSON = SendRequest(request);
            JSONAPIPbxSetCfResponse received = ManageReceivedJSON(rawJSON) as JSONAPIPbxSetCfResponse;
            return received != null && received.ReturnCode == 200 ? 1 : 0;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Shared by the all-modes and FollowMe getters. On code 200 it parses the string ids with
        /// Convert.ToInt32, whose FormatException on non-numeric text reaches the caller, and
        /// copies the fourteen mode fields, mapping Vm suffixes to VM. Any other code, or a null
        /// response, gives a default object.
        /// </summary>
        private CallPbxForwardingFields ManagePbxExtCfGetResponse(JSONAPIRequest<JSONAPIPbxCf> response)
        {
            CallPbxForwardingFields result = new CallPbxForwardingFields();

            switch (response == null ? 0 : response.ReturnCode)
            {
                case 200:
                    result.IdPbx = System.Convert.ToInt32(response.Body.IDPbx);
                    result.ExtNum = System.Convert.ToInt32(response.Body.ExtNum);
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
                    result.FollowMe = response.Body.FollowMe;
                    result.FollowMeNum = response.Body.FollowMeNum;
                    break;
            }
            return result;
        }


        /// <summary>
        /// Copies all twelve extension fields on code 200. On any other code or a null response it
        /// returns a default object, which GetPbxExtData then patches with idPbx.
        /// </summary>
        private JSONAPIPbxExtGetData ManagePbxExtGetDataResponse(JSONAPIPbxGetPbxExtGetDataResponse response)
        {
            JSONAPIPbxExtGetData result = new JSONAPIPbxExtGetData();
           
            switch (response == null ? 0 : response.ReturnCode)
            {
                case 200:
                    result.CallerId = response.Body.CallerId;
                    result.CallWaiting = response.Body.CallWaiting;
                    result.Email = response.Body.Email;
                    result.ExtNum = response.Body.ExtNum;
                    result.ExtPassword = response.Body.ExtPassword;
                    result.IDExt = response.Body.IDExt;
                    result.IDPbx = response.Body.IDPbx;
                    result.Mobile = response.Body.Mobile;
                    result.Name = response.Body.Name;
                    result.RingTimeout = response.Body.RingTimeout;
                    result.Surname = response.Body.Surname;
                    result.Twin = response.Body.Twin;
                    break;
            }
            return result;
        }


        /// <summary>
        /// Copies the ten voicemail fields on code 200; on any other code or a null response it
        /// returns a default object.
        /// </summary>
        private JSONAPIVoiceMailData ManagePbxExtGetVoiceMailDataResponse(JSONAPIPbxExtVoiceMailGetDataResponse response)
        {
            JSONAPIVoiceMailData result = new JSONAPIVoiceMailData();
            switch (response == null ? 0 : response.ReturnCode)
            {
                case 200:
                    result.IdPbx = response.Body.IdPbx;
                    result.IdExt = response.Body.IdExt;
                    result.Email = response.Body.Email;
                    result.ExtNum = response.Body.ExtNum;
                    result.Name = response.Body.Name;
                    result.Surname = response.Body.Surname;                    
                    result.VmPassword = response.Body.VmPassword;
                    result.VmStore = response.Body.VmStore;
                    result.VmUnavailableFileName = response.Body.VmUnavailableFileName;
                    result.VmBusyFileName = response.Body.VmBusyFileName;
                    break;
            }
            return result;
        }
        #endregion
    }
}
