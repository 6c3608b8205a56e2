/*
 * Contract for the API connection used for account and telephony settings. It covers
 * authentication by APIUserType and a generic SendRequest that takes any IJSONAPIRequest and
 * returns a string. Typed calls cover call forwarding, PBX extension settings, voicemail, fax and
 * mail-to-fax, the address book, call lists and chat attachments. Some getters return a filled
 * object directly, while many calls return only an int. Incoming messages and exceptions are
 * raised through the ReceivedMessage and ErrorThrown events.
 */
using System.Net.Sockets;
using System.Windows.Threading;
using BridaTix.Common.Encryption;
using BridaTix.Common.JSON;
using BridaTix.Common.Models;
using BridaTix.Common.Resources;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;
using Newtonsoft.Json;

namespace BridaTix.Common
{
	public interface IConnectionApiManager
	{
        int PortSocket { get; set; }
        string PeerType { get; set; }
        string SendRequest(IJSONAPIRequest requestJSON);
        /// <summary>
        /// Unlike the void SendAuthenticationRequest of IConnectionManager, this one reports its
        /// outcome as a bool.
        /// </summary>
        bool SendAuthenticationRequest(APIUserType UserType, string user, string pwd);
        int GetNumbersForCallForwarding();
        CallNumberForwardingFields GetCallForwarding4Number(string number);
        CallPbxForwardingFields GetPbxExtCallForwarding(string idPbx, string extNum);
        CallPbxForwardingFields GetPbxExtCfFollowMe(string idPbx, string extNum);
        int SetCallForwarding4Number(CallNumberForwardingFields param);
        int SetCallForwarding4Pbx(CallPbxForwardingFields param);
        int SetPbxExtCfFollowMe(CallPbxForwardingFields param);
        int GetPbxExtensions(string idPbx, string idCliente);
        int GetPbxExtCfUnconditional(string idPbx, string extNum);
        int GetPbxExtCfBusy(string idPbx, string extNum);
        int GetPbxExtCfNoAnswer(string idPbx, string extNum);
        int GetPbxExtCfBackup(string idPbx, string extNum);
        int SetPbxExtCfUnconditional(JSONAPIPbxCf param);
        int SetPbxExtCfNoAnswer(JSONAPIPbxCf param);
        int SetPbxExtCfBackup(JSONAPIPbxCf param);
        int GetPbxExtensionsData(string idPbx);
        /// <summary>
        /// Extension data and voicemail data round-trip: the object each getter returns is the type
        /// its matching setter takes.
        /// </summary>
        JSONAPIPbxExtGetData GetPbxExtData(string idPbx, string extNum);
        int SetPbxExtData(JSONAPIPbxExtGetData param);
        JSONAPIVoiceMailData GetPbxExtVoiceMailData(string idPbx, string extNum);
        int SetPbxExtVoiceMailData(JSONAPIVoiceMailData param);
        int GetFaxFormats();
        int GetFaxNumbers();
        int GetFaxNumbersList();
        int GetFaxNumberData(string number);
        int SetFaxNumberData(FaxToMailFields param);
        int GetFaxesList(FaxToMailRequestFields param);
        int GetFaxDocument(int FaxId, string actionType);
        int DeleteFaxDocument(int FaxId);
        int MailToFaxGetSenders();
        int MailToFaxInsertSender(string number, string email);
        int MailToFaxSetSenderData(string mailToFaxId, string number, string email);
        int MailToFaxDeleteSender(string number, string email);
        int GetNumbersList();
        int AbGetDataTypes();
        int AbGetList(int IDCliente=0);
        int AbGetEntryList(AbRequestFields param);
        event APIReceiveHandler ReceivedMessage;
        event ExceptionHandler ErrorThrown;
        int GetCallListAsync(CallListRequestFields param);
        /// <summary>
        /// Takes both realFileSize and encryptedFileSize as strings, alongside the hash, to fetch
        /// one attachment as a JSONAPIFileData.
        /// </summary>
        JSONAPIFileData GetChatAttachmentDownload(string roomID, string messageID, string fileName, string fileHash, string realFileSize, string encryptedFileSize);
        /// <summary>
        /// Takes the same CallListRequestFields as GetCallListAsync, but returns the CDR detail
        /// response directly instead of an int.
        /// </summary>
        JSONAPIGetCdrDetailsListResponse GetLastCallsHistory(CallListRequestFields param);
    }
}
