/*
 * Contract for the chat, presence and PBX connection. Open connects to an address and port, and
 * SendAuthenticationRequest logs in. The many void Send methods cover contacts and invitations,
 * chat rooms and conferences with their history, PBX extension selection, monitoring and call
 * control, preferences, images, file transfer and keepalive. None of the Send methods return
 * anything, so their outcomes aren't handed back to the caller. The interface instead exposes
 * LoggedOn, LoginFailed, ReceivedMessage and ErrorThrown events and a read-only SessionID.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Threading;
using BridaTix.Common.Encryption;
using BridaTix.Common.Enums;
using BridaTix.Common.Helpers;
using BridaTix.Common.JSON;
using BridaTix.Common.Models;
using BridaTix.Common.Resources;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;
using Newtonsoft.Json;

namespace BridaTix.Common
{
	public interface IConnectionManager
	{

		/// <summary>
		/// The only member returning a value apart from SessionID and PeerType: a bool from the
		/// connection attempt.
		/// </summary>
		bool Open(string address, int port);
		/// <summary>
		/// Besides the CTI user id and password it sends a PBX id and a client token, named like
		/// the CTIUserID, PbxID and ClientToken fields of IBridaTixUser.
		/// </summary>
		void SendAuthenticationRequest(string ctiUserID, string pwd, string pbxID, string clientToken);
		void SetConnectedUser(IBridaTixUser connectedUser);
		event LoginHandler LoggedOn;
		void SendMessageRequest(string roomID, string message);
		void BeginReceive();
		void SendLogoutRequest();
		event ReceiveHandler ReceivedMessage;
		/// <summary>
		/// Takes the user object itself rather than a status value.
		/// </summary>
		void SendChangeChatStatusRequest(IBridaTixUser connectedUser);
		void SendContactListRequest();
		void SendStartMonitoringRequest();
		void SendCallsStatusRequest(string requestIdentifier);
		void SendInvitationRequest(string ownerCTI, string contactCTI);
		/// <summary>
		/// The reply to an invitation carries an InvitationStatus such as Confirmed, Denied or
		/// BlackListed.
		/// </summary>
		void SendContactInvitationAgreement(string ownerCTI, string contactCTI, InvitationStatus invitationStatus);
		void Close(bool forced);
		event ExceptionHandler ErrorThrown;
		event LoginFailedHandler LoginFailed;
		void SendChatRoomRequest(string recipientToken);
		void SendConferenceRequest(string topic, List<string> recipients);
		/// <summary>
		/// Read-only here; only an implementation can set it.
		/// </summary>
		string SessionID { get; }
		string PeerType { get; set; }
		void SendExtensionSelectionRequest(string pbxID, string extNum, bool forAllClients);
		void SendAvailableExtensionsRequest();
		void SendChangeTopicRequest(string roomID, string newTopic);
		void SendAddPartecipantsRequest(string roomID, List<string> recipients);
		/// <summary>
		/// History and latest-list requests take fromDate as a string, not a DateTime.
		/// </summary>
		void SendLastConferencesRequest(string fromDate);
		void SendChatMessageHistoryRequest(string cti, string fromDate);
		void NotifyInvitationReceived(string ownerCTI, string contactCti);
		void SendMessageReadRequest(string roomID, string messageID, string sender);
		void SendConferenceDetailsRequest(string roomID);
		void SendKeepAliveRequest(string pingData);
		void SendConferenceMessageHistoryRequest(string roomID, string fromDate);
		void SendContactDeleteRequest(string ownerCTI, string contactCTI);
		void SendRoomsWithPendingMessagesRequest();
		void SendPreferenceImageRequest();
		void SendPreferenceImageSetRequest(string imageHash, string imageData);
		void SendContactImageRequest(string contactCTI);
		void SendContactBlacklistRequest(string ownerCTI, string contactCTI);
		void SendContactUnblacklistRequest(string ownerCTI, string contactCTI);
		void SendContactStatusRequest(string contactCTI);
		/// <summary>
		/// Call control identifies calls by PBX channel names and MAC address strings; only this
		/// call takes a callID.
		/// </summary>
		void SendVpbxCallNewCallRequest(string caller, string called, string callID);
		void SendVpbxCallHangUpRequest(string mac, string channel);
		void SendVpbxCallParkRequest(string idPbx, string extNum, string macAddress, string myChannel, string remoteChannel, string accountCode);
		void SendVpbxCallUnParkRequest(string macAddress, string parkExtension, string parkingAccountCode);
		/// <summary>
		/// All fourteen transfer arguments are strings, including CallType and TransferType, so no
		/// enum restricts their values here.
		/// </summary>
		void SendVpbxCallTransferRequest(string IdPbx, string MacAddress, string MyChannel, string RemoteChannel, string CallerID, string CalledID, string CallType, string DirectionFrom, string DirectionTo, string ExtensionFrom, string ExtensionTo, string transferDirection, string transferTo, string TransferType);
		void SendPreferenceTypeRequest(string preferenceKey);
		void SendPreferenceValuesRequest(string preferenceKey);
		/// <summary>
		/// Client and CTI preferences have mirrored save, add-values, delete and remove-values
		/// calls; the add and remove calls take a list, the save calls a single value.
		/// </summary>
		void SendPreferenceClientSaveRequest(string preferenceKey, string value);
		void SendPreferenceClientAddValuesRequest(string preferenceKey, List<string> values);
		void SendPreferenceClientDeleteRequest(string preferenceKey);
		void SendPreferenceClientRemoveValuesRequest(string preferenceKey, List<string> values);
		void SendPreferenceCTISaveRequest(string preferenceKey, string value);
		void SendPreferenceCTIAddValuesRequest(string preferenceKey, List<string> values);
		void SendPreferenceCTIDeleteRequest(string preferenceKey);
		void SendPreferenceCTIRemoveValuesRequest(string preferenceKey, List<string> values);
		/// <summary>
		/// fromType and toType are plain strings, like IPreference.Type.
		/// </summary>
		void SendPreferenceTypeChangeRequest(string preferenceKey, string fromType, string toType);
		void SendGlobalPreferenceHashRequest(string key);
		void SendGlobalPreferenceListRequest(string key,bool withData);
		void SendGlobalPreferenceValueRequest(string key, string value, bool withData);
		/// <summary>
		/// SendFileDataRequest takes the same room and FileData plus a messageID that this call
		/// lacks.
		/// </summary>
		void SendFileMetadataRequest(string roomID, FileData file);
		void SendFileDataRequest(string roomID, string messageID, FileData file);
		void SendAllPreferenceValuesRequest();	
	}
}
