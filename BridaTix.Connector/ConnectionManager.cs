/*
 * This is the client side of the socket protocol with the CTI server. Each public Send method
 * creates the message class for one action, fills its body and passes it to Send. Send stamps the
 * current session id and peer type and writes the serialized frame through the SocketManager.
 * Incoming text reaches OnReceivedJSON and is split on the frame trailer, and ManageFrame decodes
 * each frame into the class ResponseTypes assigns to its action before raising ReceivedMessage.
 * Open must run before any send or read: it replaces the socket, rewires its events and drops
 * buffered text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;

namespace BridaTix.Connector
{
    /// <summary>
    /// The socket session with the CTI server: builds each request's message class, sends it framed
    /// through SocketManager, and turns the frames read back into their response classes.
    /// </summary>
    public class ConnectionManager : IConnectionManager
    {
        #region Static

        /// <summary>
        /// The logger is named after this class and records frames that cannot be decoded.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The class each server action is read into; an action missing here is read as its header.
        /// </summary>
        private static readonly Dictionary<RequestType, Type> ResponseTypes = new Dictionary<RequestType, Type>
        {
            { RequestType.Auth_reply, typeof(JSONLoginResponse) },
            { RequestType.Logout_reply, typeof(JSONLogoutResponse) },
            { RequestType.Contacts_list, typeof(JSONContactsListResponse) },
            { RequestType.Contact_online_status_update, typeof(JSONChatStatusChangedResponse) },
            { RequestType.Contact_deleted, typeof(JSONContactDeletedResponse) },
            { RequestType.Contact_blacklisted, typeof(JSONContactBlacklistedResponse) },
            { RequestType.Contact_unblacklisted, typeof(JSONContactUnblacklistedResponse) },
            { RequestType.Contact_status, typeof(JSONContactStatusResponse) },
            { RequestType.Contact_image_update, typeof(JSONContactImageUpdatedNotificationResponse) },
            { RequestType.Invite_reply, typeof(JSONInvitationReplyResponse) },
            { RequestType.Invite_submit, typeof(JSONInvitationSubmitResponse) },
            { RequestType.Invite_status, typeof(JSONContactInvitationStatusResponse) },
            { RequestType.Vpbx_call_ringing, typeof(JSONCallRingingResponse) },
            { RequestType.Vpbx_call_answered, typeof(JSONCallAnsweredResponse) },
            { RequestType.Vpbx_call_hangedup, typeof(JSONCallHangedUpResponse) },
            { RequestType.Vpbx_call_holded, typeof(JSONCallHoldedResponse) },
            { RequestType.Vpbx_call_unholded, typeof(JSONCallUnholdedResponse) },
            { RequestType.Vpbx_call_transfered, typeof(JSONCallTransferedResponse) },
            { RequestType.Vpbx_call_parked, typeof(JSONCallParkedResponse) },
            { RequestType.Vpbx_call_unparked, typeof(JSONCallUnParkedResponse) },
            { RequestType.Vpbx_call_reminder, typeof(JSONCallReminderResponse) },
            { RequestType.Vpbx_call_calls_status_list, typeof(JSONCallsStatusListResponse) },
            { RequestType.Vpbx_ext_list, typeof(JSONAvailableExtensionsResponse) },
            { RequestType.Vpbx_ext_selected, typeof(JSONExtensionSelectedResponse) },
            { RequestType.Vpbx_monitor_started, typeof(JSONVPbxMonitorStartedResponse) },
            { RequestType.Vpbx_monitor_stopped, typeof(JSONVPbxMonitorStoppedResponse) },
            { RequestType.Vpbx_monitor_update, typeof(JSONVPbxMonitorUpdateResponse) },
            { RequestType.Msg_room_added, typeof(JSONChatStartedResponse) },
            { RequestType.Msg_conference_added, typeof(JSONConferenceStartedResponse) },
            { RequestType.Msg_error, typeof(JSONMessageErrorResponse) },
            { RequestType.Msg_forward, typeof(JSONMessageReceivedResponse) },
            { RequestType.Msg_ack, typeof(JSONMessageReadResponse) },
            { RequestType.Msg_room_topic_changed, typeof(JSONTopicChangedResponse) },
            { RequestType.Msg_partecipants_changed, typeof(JSONPartecipantsChangedResponse) },
            { RequestType.Msg_binary_ack, typeof(JSONFileSentResponse) },
            { RequestType.Msg_conference_latest_list, typeof(JSONLastConferencesListResponse) },
            { RequestType.Msg_conference_details_list, typeof(JSONConferenceDetailsResponse) },
            { RequestType.Msg_chat_history_list, typeof(JSONChatHistoryListResponse) },
            { RequestType.Msg_conference_history_list, typeof(JSONConferenceMessagesHistoryResponse) },
            { RequestType.Msg_rooms_pending_list, typeof(JSONRoomsWithPendingResponse) },
            { RequestType.Preferences_image_update, typeof(JSONPreferenceImageUpdateResponse) },
            { RequestType.Preferences_list, typeof(JSONAllPreferenceValuesResponse) },
            { RequestType.Preferences_type, typeof(JSONPreferenceTypeResponse) },
            { RequestType.Preferences_values, typeof(JSONPreferenceValuesResponse) },
            { RequestType.Preferences_client_saved, typeof(JSONPreferenceClientSavedResponse) },
            { RequestType.Preferences_client_added_values, typeof(JSONPreferenceClientAddedValuesResponse) },
            { RequestType.Preferences_client_deleted, typeof(JSONPreferenceClientDeletedResponse) },
            { RequestType.Preferences_client_removed_values, typeof(JSONPreferenceClientRemovedValuesResponse) },
            { RequestType.Preferences_cti_saved, typeof(JSONPreferenceCTISavedResponse) },
            { RequestType.Preferences_cti_added_values, typeof(JSONPreferenceCTIAddedValuesResponse) },
            { RequestType.Preferences_cti_deleted, typeof(JSONPreferenceCTIDeletedResponse) },
            { RequestType.Preferences_cti_removed_values, typeof(JSONPreferenceCTIRemovedValuesResponse) },
            { RequestType.Preferences_type_changed, typeof(JSONPreferenceTypeChangedResponse) },
            { RequestType.Preferences_global_hash, typeof(JSONGlobalPreferenceHashResponse) },
            { RequestType.Preferences_global_list, typeof(JSONGlobalPreferenceListResponse) },
            { RequestType.Preferences_global_value, typeof(JSONGlobalPreferenceValueResponse) },
            { RequestType.Keepalive_pong, typeof(JSONPongResponse) },
            { RequestType.Server_closing, typeof(JSONServerClosingResponse) },
        };

        #endregion

        #region Const

        /// <summary>
        /// Every frame ends with this trailer and a newline (see JSONData.ToByte).
        /// </summary>
        private const string FRAME_END = "-*-!-?-";

        #endregion

        #region Fields

        /// <summary>
        /// A new one for each Open, so the last reads of a closed link reach nothing.
        /// </summary>
        private SocketManager _socket = new SocketManager();

        /// <summary>
        /// Text read but not yet ended by a trailer: a frame may come in several reads.
        /// </summary>
        private readonly StringBuilder _received = new StringBuilder();

        /// <summary>
        /// This is passed back only in the LoggedOn and LoginFailed event args. It stays null there
        /// if SetConnectedUser was never called.
        /// </summary>
        private IBridaTixUser _connectedUser;

        #endregion

        #region Properties

        /// <summary>
        /// This stays null until an Auth_session or Auth_reply frame carries a non-empty session
        /// id, so requests sent earlier carry null. Open does not clear it, so after a reconnect
        /// the old id is sent until a new auth frame replaces it.
        /// </summary>
        public string SessionID { get; private set; }

        /// <summary>
        /// Send copies this into every outgoing request; the caller sets it, and nothing in this
        /// class does.
        /// </summary>
        public string PeerType { get; set; }

        #endregion

        #region Connection

        /// <summary>
        /// Returns the result of SocketManager.Open on the freshly created socket.
        /// </summary>
        public bool Open(string address, int port)
        {
            // Uses the same lock as OnReceivedJSON, so a read being split into frames cannot
            // interleave with the buffer being cleared and the socket being swapped.
            lock (_received)
            {
                // Unhooking before Close stops the old socket's final events from reaching this
                // manager.
                _socket.ReceivedJSON -= OnReceivedJSON;
                _socket.ErrorThrown -= RaiseError;
                _socket.Close();
                _socket = new SocketManager();
                // The handlers are attached before Open and BeginReceive, so the first read of the
                // new link has a listener.
                _socket.ReceivedJSON += OnReceivedJSON;
                _socket.ErrorThrown += RaiseError;
                // Drops a partial frame left from the previous link, so it cannot prefix the new
                // link's first frame.
                _received.Clear();
            }
            return _socket.Open(address, port);
        }

        /// <summary>
        /// Starts reading on the socket the last Open created, so call this only after Open.
        /// </summary>
        public void BeginReceive()
        {
            _socket.BeginReceive();
        }

        /// <summary>
        /// Closes the current socket but neither unhooks its events nor clears the buffer; the next
        /// Open does both.
        /// </summary>
        public void Close(bool forced)
        {
            _socket.Close(forced);
        }

        public void SetConnectedUser(IBridaTixUser connectedUser)
        {
            _connectedUser = connectedUser;
        }

        /// <summary>
        /// Every send passes through here. The session id and peer type are set last, overwriting
        /// any values already on the request, and JSONData then turns the request into one framed
        /// byte array.
        /// </summary>
        private void Send(IJSONRequest request)
        {
            request.SessionID = SessionID;
            request.PeerType = PeerType;
            _socket.Send(new JSONData(request).ToByte());
        }

        #endregion

        #region Session and contacts

        public void SendAuthenticationRequest(string ctiUserID, string pwd, string pbxID, string clientToken)
        {
            // The client token is a message-level property, while the CTI, password and PBX go in
            // the body.
            var request = new JSONLoginRequest { ClientToken = clientToken };
            request.Body.CTI = ctiUserID;
            request.Body.Password = pwd;
            request.Body.PBX = pbxID;
            Send(request);
        }

        public void SendLogoutRequest()
        {
            Send(new JSONLogoutRequest());
        }

        public void SendKeepAliveRequest(string pingData)
        {
            // The ping timestamp is sent exactly as given. The server's Keepalive_pong is read as
            // JSONPongResponse.
            var request = new JSONPingRequest();
            request.Body.TimeStamp = pingData;
            Send(request);
        }

        public void SendChangeChatStatusRequest(IBridaTixUser connectedUser)
        {
            // This is the same class ResponseTypes uses to read Contact_online_status_update, here
            // built with true and sent outward.
            var request = new JSONChatStatusChangedResponse(true);
            request.Body.ContactCTI = connectedUser.CTIUserID;
            // Sends the enum's integer value as text: a ChatStatus whose value is 1 goes out as
            // "1".
            request.Body.OnlineStatus = ((int)connectedUser.ChatStatus).ToString();
            Send(request);
        }

        public void SendContactListRequest()
        {
            Send(new JSONContactsListRequest());
        }

        public void SendContactStatusRequest(string contactCTI)
        {
            var request = new JSONContactStatusRequest();
            request.Body.ContactCTI = contactCTI;
            Send(request);
        }

        public void SendContactImageRequest(string contactCTI)
        {
            var request = new JSONContactImageRequest();
            request.Body.ContactCTI = contactCTI;
            Send(request);
        }

        public void SendInvitationRequest(string ownerCTI, string contactCTI)
        {
            // Invitation fills the owner and contact CTI. The same helper serves the answer,
            // status, delete, blacklist and unblacklist messages below.
            Send(Invitation(new JSONInvitationRequest(), ownerCTI, contactCTI));
        }

        public void SendContactInvitationAgreement(string ownerCTI, string contactCTI, InvitationStatus invitationStatus)
        {
            var request = Invitation(new JSONContactInvitationAnswerRequest(), ownerCTI, contactCTI);
            // The answer goes out as the InvitationStatus integer written as text.
            request.Body.InvitationStatus = ((int)invitationStatus).ToString();
            Send(request);
        }

        public void NotifyInvitationReceived(string ownerCTI, string contactCti)
        {
            // Outbound use of the class that ResponseTypes also reads Invite_status frames into.
            Send(Invitation(new JSONContactInvitationStatusResponse(), ownerCTI, contactCti));
        }

        public void SendContactDeleteRequest(string ownerCTI, string contactCTI)
        {
            Send(Invitation(new JSONContactDeleteRequest(), ownerCTI, contactCTI));
        }

        public void SendContactBlacklistRequest(string ownerCTI, string contactCTI)
        {
            Send(Invitation(new JSONContactBlackListRequest(), ownerCTI, contactCTI));
        }

        public void SendContactUnblacklistRequest(string ownerCTI, string contactCTI)
        {
            Send(Invitation(new JSONContactUnblacklistRequest(), ownerCTI, contactCTI));
        }

        /// <summary>
        /// The method is generic so each caller keeps its concrete type, which
        /// SendContactInvitationAgreement needs in order to set InvitationStatus afterwards. The
        /// constraint limits it to messages with a JSONInvitation body.
        /// </summary>
        private static T Invitation<T>(T request, string ownerCTI, string contactCTI) where T : JSONRequest<JSONInvitation>
        {
            request.Body.OwnerCTI = ownerCTI;
            request.Body.ContactCTI = contactCTI;
            return request;
        }

        #endregion

        #region Chat

        public void SendChatRoomRequest(string recipientToken)
        {
            var request = new JSONStartChatRequest();
            // A chat is started with a one-entry recipient list that holds the given token as its
            // CTI.
            request.Body.Add(new JSONRecipient { CTI = recipientToken });
            Send(request);
        }

        public void SendMessageRequest(string roomID, string message)
        {
            var request = new JSONSendMessageRequest();
            request.Body.RoomID = roomID;
            request.Body.MessageText = message;
            Send(request);
        }

        public void SendMessageReadRequest(string roomID, string messageID, string sender)
        {
            var request = new JSONMessageReadRequest();
            request.Body.RoomID = roomID;
            request.Body.MessageID = messageID;
            request.Body.SenderCTI = sender;
            Send(request);
        }

        public void SendConferenceRequest(string topic, List<string> recipients)
        {
            var request = new JSONStartConferenceRequest();
            request.Body.Topic = topic;
            // The list must not be null, because Recipients calls ConvertAll on it.
            request.Body.Recipients = Recipients(recipients);
            Send(request);
        }

        public void SendChangeTopicRequest(string roomID, string newTopic)
        {
            var request = new JSONChangeTopicRequest();
            request.Body.Id = roomID;
            request.Body.Topic = newTopic;
            Send(request);
        }

        public void SendAddPartecipantsRequest(string roomID, List<string> recipients)
        {
            var request = new JSONAddPartecipantsRequest();
            request.Body.Id = roomID;
            request.Body.Recipients = Recipients(recipients);
            Send(request);
        }

        private static List<JSONRecipient> Recipients(List<string> recipients)
        {
            // Keeps the order and the length: ["a","b"] becomes two recipients, with CTI a and
            // then CTI b, and an empty list gives an empty list.
            return recipients.ConvertAll(cti => new JSONRecipient { CTI = cti });
        }

        public void SendConferenceDetailsRequest(string roomID)
        {
            var request = new JSONConferenceDetailsRequest();
            request.Body.Id = roomID;
            Send(request);
        }

        public void SendLastConferencesRequest(string fromDate)
        {
            var request = new JSONLastConferencesRequest();
            // The date string is passed through unchanged, and no format is checked here.
            request.Body.StartDate = fromDate;
            Send(request);
        }

        public void SendChatMessageHistoryRequest(string cti, string fromDate)
        {
            var request = new JSONChatHistoryRequest();
            request.Body.CTI = cti;
            request.Body.StartDate = fromDate;
            Send(request);
        }

        public void SendConferenceMessageHistoryRequest(string roomID, string fromDate)
        {
            var request = new JSONConferenceHistoryRequest();
            request.Body.RoomID = roomID;
            request.Body.StartDate = fromDate;
            Send(request);
        }

        public void SendRoomsWithPendingMessagesRequest()
        {
            Send(new JSONRoomsWithPendingRequest());
        }

        public void SendFileMetadataRequest(string roomID, FileData file)
        {
            var request = new JSONSendFileMetadataRequest();
            // Metadata only: FileFields sets the room, name, hash and sizes, and no contents are
            // sent.
            FileFields(request.Body, roomID, file);
            Send(request);
        }

        public void SendFileDataRequest(string roomID, string messageID, FileData file)
        {
            var request = new JSONSendFileDataRequest();
            FileFields(request.Body, roomID, file);
            // On top of the same fields as the metadata request, the data request adds a message
            // id and the base64 contents.
            request.Body.MessageID = messageID;
            request.Body.FileData = file.Base64Data;
            Send(request);
        }

        private static void FileFields(JSONFileMetadata body, string roomID, FileData file)
        {
            body.RoomID = roomID;
            body.FileName = file.FileName;
            body.FileHash = file.HashData;
            // Sizes go out as decimal strings: a RealFileSize of 1024 becomes "1024".
            body.FileRealSize = file.RealFileSize.ToString();
            body.FileEncryptedSize = file.EncryptedFileSize.ToString();
        }

        #endregion

        #region PBX

        public void SendStartMonitoringRequest()
        {
            Send(new JSONStartVPbxMonitoringRequest());
        }

        public void SendCallsStatusRequest(string requestIdentifier)
        {
            var request = new JSONCallsStatusRequest();
            request.Body.RequestIdentifier = requestIdentifier;
            // CallsList is set to null explicitly on the request. The list comes back in the
            // reply, which is read as JSONCallsStatusListResponse.
            request.Body.CallsList = null;
            Send(request);
        }

        public void SendAvailableExtensionsRequest()
        {
            Send(new JSONAvailableExtensionsRequest());
        }

        public void SendExtensionSelectionRequest(string pbxID, string extNum, bool forAllClients)
        {
            // The flag goes out as "1" or "0". It is a message-level property, not part of the
            // extension body.
            var request = new JSONExtensionSelectionRequest { ForAllClients = forAllClients ? "1" : "0" };
            request.Body.PbxID = pbxID;
            request.Body.ExtNum = extNum;
            Send(request);
        }

        public void SendVpbxCallNewCallRequest(string caller, string called, string callID)
        {
            var request = new JSONNewCallRequest();
            request.Body.CallerNumber = caller;
            request.Body.CalledNumber = called;
            request.Body.CallID = callID;
            Send(request);
        }

        public void SendVpbxCallHangUpRequest(string mac, string channel)
        {
            var request = new JSONCallHangUpRequest();
            request.Body.MacAddress = mac;
            request.Body.Channel = channel;
            Send(request);
        }

        public void SendVpbxCallParkRequest(string idPbx, string extNum, string macAddress, string myChannel, string remoteChannel, string accountCode)
        {
            var request = new JSONCallParkRequest();
            request.Body.IdPbx = idPbx;
            request.Body.ExtNum = extNum;
            request.Body.MacAddress = macAddress;
            request.Body.MyChannel = myChannel;
            request.Body.RemoteChannel = remoteChannel;
            request.Body.AccountCode = accountCode;
            Send(request);
        }

        public void SendVpbxCallUnParkRequest(string macAddress, string parkExtension, string parkingAccountCode)
        {
            var request = new JSONCallUnParkRequest();
            request.Body.MacAddress = macAddress;
            request.Body.ParkExtension = parkExtension;
            request.Body.ParkingAccountCode = parkingAccountCode;
            Send(request);
        }

        public void SendVpbxCallTransferRequest(string IdPbx, string MacAddress, string MyChannel, string RemoteChannel, string CallerID, string CalledID, string CallType, string DirectionFrom, string DirectionTo, string ExtensionFrom, string ExtensionTo, string transferDirection, string transferTo, string TransferType)
        {
            var request = new JSONCallTransferRequest();
            // Each argument is copied into the body one to one, with the CallType parameter
            // filling Type.
            var call = request.Body;
            call.IdPbx = IdPbx;
            call.MacAddress = MacAddress;
            call.MyChannel = MyChannel;
            call.RemoteChannel = RemoteChannel;
            call.CallerID = CallerID;
            call.CalledID = CalledID;
            call.Type = CallType;
            call.DirectionFrom = DirectionFrom;
            call.DirectionTo = DirectionTo;
            call.ExtensionFrom = ExtensionFrom;
            call.ExtensionTo = ExtensionTo;
            call.TransferDirection = transferDirection;
            call.TransferTo = transferTo;
            call.TransferType = TransferType;
            Send(request);
        }

        #endregion

        #region Preferences

        public void SendPreferenceImageRequest()
        {
            Send(new JSONPreferenceImageRequest());
        }

        public void SendPreferenceImageSetRequest(string imageHash, string imageData)
        {
            var request = new JSONPreferenceSetImageRequest();
            request.Body.ImageHash = imageHash;
            request.Body.ImageData = imageData;
            Send(request);
        }

        public void SendPreferenceTypeRequest(string preferenceKey)
        {
            var request = new JSONPreferenceTypeRequest();
            // Like the values and delete requests, this sends only the preference key.
            request.Body.PreferenceKey = preferenceKey;
            Send(request);
        }

        public void SendPreferenceValuesRequest(string preferenceKey)
        {
            var request = new JSONPreferenceValuesRequest();
            request.Body.PreferenceKey = preferenceKey;
            Send(request);
        }

        public void SendPreferenceClientSaveRequest(string preferenceKey, string value)
        {
            // A save sends one value and leaves Values null; the add and remove variants send a
            // list and leave Value null.
            Send(Preference(new JSONPreferenceClientSaveRequest(), preferenceKey, value, null));
        }

        public void SendPreferenceClientAddValuesRequest(string preferenceKey, List<string> values)
        {
            Send(Preference(new JSONPreferenceClientAddValuesRequest(), preferenceKey, null, values));
        }

        public void SendPreferenceClientDeleteRequest(string preferenceKey)
        {
            var request = new JSONPreferenceClientDeleteRequest();
            request.Body.PreferenceKey = preferenceKey;
            Send(request);
        }

        public void SendPreferenceClientRemoveValuesRequest(string preferenceKey, List<string> values)
        {
            Send(Preference(new JSONPreferenceClientRemoveValuesRequest(), preferenceKey, null, values));
        }

        public void SendPreferenceCTISaveRequest(string preferenceKey, string value)
        {
            Send(Preference(new JSONPreferenceCTISaveRequest(), preferenceKey, value, null));
        }

        public void SendPreferenceCTIAddValuesRequest(string preferenceKey, List<string> values)
        {
            Send(Preference(new JSONPreferenceCTIAddValuesRequest(), preferenceKey, null, values));
        }

        public void SendPreferenceCTIDeleteRequest(string preferenceKey)
        {
            var request = new JSONPreferenceCTIDeleteRequest();
            request.Body.PreferenceKey = preferenceKey;
            Send(request);
        }

        public void SendPreferenceCTIRemoveValuesRequest(string preferenceKey, List<string> values)
        {
            Send(Preference(new JSONPreferenceCTIRemoveValuesRequest(), preferenceKey, null, values));
        }

        /// <summary>
        /// Shared filler for the save, add-values and remove-values messages, in both client and
        /// CTI scope. The constraint requires a JSONPreferenceValues body.
        /// </summary>
        private static T Preference<T>(T request, string preferenceKey, string value, List<string> values) where T : JSONRequest<JSONPreferenceValues>
        {
            request.Body.PreferenceKey = preferenceKey;
            request.Body.Value = value;
            request.Body.Values = values;
            return request;
        }

        public void SendPreferenceTypeChangeRequest(string preferenceKey, string fromType, string toType)
        {
            var request = new JSONPreferenceChangeTypeRequest();
            request.Body.PreferenceKey = preferenceKey;
            request.Body.FromType = fromType;
            request.Body.ToType = toType;
            Send(request);
        }

        public void SendGlobalPreferenceHashRequest(string key)
        {
            var request = new JSONGlobalPreferenceGetHashRequest();
            request.Body.PreferenceKey = key;
            Send(request);
        }

        public void SendGlobalPreferenceListRequest(string key, bool withData)
        {
            var request = new JSONGlobalPreferenceGetListRequest();
            request.Body.PreferenceKey = key;
            // withData is sent in RetrieveData as "1" or "0".
            request.Body.RetrieveData = withData ? "1" : "0";
            Send(request);
        }

        public void SendGlobalPreferenceValueRequest(string key, string value, bool withData)
        {
            var request = new JSONGlobalPreferenceGetValueRequest();
            request.Body.PreferenceKey = key;
            // The value parameter is sent in the body's Code field.
            request.Body.Code = value;
            request.Body.RetrieveData = withData ? "1" : "0";
            Send(request);
        }

        public void SendAllPreferenceValuesRequest()
        {
            Send(new JSONAllPreferencesValuesRequest());
        }

        #endregion

        #region Receive

        /// <summary>
        /// Appends a read to the text held back and hands on every frame its trailer now ends.
        /// </summary>
        private void OnReceivedJSON(ReceivedJSONEventArgs e)
        {
            // Frames are collected under the lock and handled after it is released, so event
            // handlers never run while _received is held.
            var frames = new List<string>();
            lock (_received)
            {
                _received.Append(e.ReceivedJSON);
                string text = _received.ToString();
                int end;
                // The search is ordinal, so the trailer matches character for character whatever
                // the culture. For example, if the buffer reads {a}-*-!-?-\n{b after appending,
                // one frame {a} is taken and \n{b stays for the next read.
                while ((end = text.IndexOf(FRAME_END, StringComparison.Ordinal)) >= 0)
                {
                    frames.Add(text.Substring(0, end));
                    text = text.Substring(end + FRAME_END.Length);
                }
                // Only the unterminated tail is kept. When no trailer is found, the whole text is
                // put back unchanged.
                _received.Clear().Append(text);
            }

            foreach (string frame in frames)
            {
                // Trim removes the newline that follows each trailer, which would otherwise lead
                // the next frame.
                ManageFrame(frame.Trim());
            }
        }

        private void ManageFrame(string frame)
        {
            IJSONRequest content;
            RequestType action;
            try
            {
                // A first parse reads only the action. The frame is then deserialized again, in
                // full, into the class chosen below.
                action = new JSONData(frame).Action;
                Type type;
                // Attachment notifications share Msg_forward with plain messages. A quoted
                // file_name key in the raw text selects the file metadata class instead.
                if (action == RequestType.Msg_forward && frame.Contains("\"file_name\""))
                {
                    type = typeof(JSONFileMetadataReceivedResponse);
                }
                else if (!ResponseTypes.TryGetValue(action, out type))
                {
                    // Unknown actions still reach ReceivedMessage, decoded only as the base
                    // header.
                    type = typeof(JSONBase);
                }
                content = (IJSONRequest)Newtonsoft.Json.JsonConvert.DeserializeObject(frame, type);
            }
            catch (Exception ex)
            {
                // Any decode failure is logged and reported through ErrorThrown, and the frame is
                // then dropped without a ReceivedMessage.
                Log.Error("<== SOCKET: unreadable frame " + frame, ex);
                RaiseError(new ExceptionEventArgs { Exception = ex });
                return;
            }

            // Either auth frame may set the session id, but an empty one never clears an id
            // already stored.
            if (action == RequestType.Auth_session || action == RequestType.Auth_reply)
            {
                if (!string.IsNullOrEmpty(content.SessionID))
                {
                    SessionID = content.SessionID;
                }
            }

            // Login success is judged only by the session id on this reply. An Auth_reply without
            // one raises LoginFailed even if an earlier frame already stored an id.
            if (action == RequestType.Auth_reply)
            {
                if (!string.IsNullOrEmpty(content.SessionID))
                {
                    LoggedOn?.Invoke(new LoginEventArgs { ConnectedUser = _connectedUser });
                }
                else
                {
                    LoginFailed?.Invoke(new LoginFailedEventArgs { ConnectedUser = _connectedUser });
                }
            }

            // This is raised for every decoded frame, auth replies included, after any login
            // event.
            ReceivedMessage?.Invoke(new MessageReceivedEventArgs { Command = action, Content = content });
        }

        #endregion

        #region Handlers

        public event LoginHandler LoggedOn;

        public event LoginFailedHandler LoginFailed;

        /// <summary>
        /// ManageFrame invokes this outside the buffer lock, once per frame, in the order the
        /// frames appear within each read.
        /// </summary>
        public event ReceiveHandler ReceivedMessage;

        public event ExceptionHandler ErrorThrown;

        /// <summary>
        /// This is also subscribed to the socket's ErrorThrown, so socket errors and frame decode
        /// errors reach the same event.
        /// </summary>
        private void RaiseError(ExceptionEventArgs e)
        {
            ErrorThrown?.Invoke(e);
        }

        #endregion
    }
}
