// CTI server stand-in: a plain replacement for the telephony and chat server that the client's socket
// session (BridaTix.Connector.ConnectionManager) talks to. It listens on a loopback port, reads and writes
// the same frames (JSON followed by "-*-!-?-\n") with the message classes of BridaTix.Common, keeps its
// users (from users.json), sessions, presence, contacts, rooms, calls and preferences in memory, and
// computes every answer from that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;
using Newtonsoft.Json;

namespace BridaTix.Stubs
{
    /// <summary>
    /// One listed user, as read from users.json, and what the server keeps for it.
    /// </summary>
    public class CtiUser
    {
        [JsonProperty("username")] public string Username { get; set; }
        [JsonProperty("password")] public string Password { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("extension")] public string Extension { get; set; }
        [JsonProperty("pbx")] public string Pbx { get; set; } = "1";
        /// <summary>Extensions the user may select (default: its extension).</summary>
        [JsonProperty("extensions")] public List<string> Extensions { get; set; }
        /// <summary>Usernames it starts as contact of (default: every other user that lists it).</summary>
        [JsonProperty("contacts")] public List<string> Contacts { get; set; }

        [JsonIgnore] public UserChatStatus ChatStatus = UserChatStatus.Online;
        [JsonIgnore] public string ImageHash;
        [JsonIgnore] public string ImageData;
        [JsonIgnore] public readonly Dictionary<string, JSONPreferenceValues> ClientPreferences = new Dictionary<string, JSONPreferenceValues>();
        [JsonIgnore] public readonly Dictionary<string, JSONPreferenceValues> CtiPreferences = new Dictionary<string, JSONPreferenceValues>();

        [JsonIgnore] public string Mac => "00:00:00:00:" + Extension;
    }

    /// <summary>
    /// One connected client.
    /// </summary>
    public class CtiSession
    {
        public string Id;
        public TcpClient Client;
        public CtiUser User;
        public bool Monitoring;
    }

    public partial class CtiServer
    {
        private static readonly byte[] FrameEnd = Encoding.UTF8.GetBytes("-*-!-?-");

        private readonly object _sync = new object();
        private readonly List<CtiUser> _users;
        private readonly List<CtiSession> _sessions = new List<CtiSession>();
        /// <summary>Owner + "/" + contact → the owner's view of the contact.</summary>
        private readonly Dictionary<string, InvitationStatus> _relations = new Dictionary<string, InvitationStatus>();
        private readonly string _folder;
        private TcpListener _listener;
        private int _seq;

        /// <summary>Milliseconds a called phone rings before it answers.</summary>
        public int AnswerDelay { get; set; } = 1000;

        public int Port { get; private set; }

        public CtiServer(string usersFile)
        {
            _users = JsonConvert.DeserializeObject<List<CtiUser>>(File.ReadAllText(usersFile));
            _folder = Path.GetDirectoryName(Path.GetFullPath(usersFile));
            foreach (CtiUser a in _users)
            {
                foreach (CtiUser b in _users.Where(b => b != a && Lists(a, b) && Lists(b, a)))
                {
                    _relations[a.Username + "/" + b.Username] = InvitationStatus.Confirmed;
                }
            }
        }

        private static bool Lists(CtiUser a, CtiUser b)
        {
            return a.Contacts == null || a.Contacts.Contains(b.Username);
        }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_sync)
            {
                foreach (CtiSession session in _sessions.ToList())
                {
                    Send(session, new JSONServerClosingResponse());
                    session.Client.Close();
                }
            }
        }

        #region Transport

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    var session = new CtiSession { Client = client };
                    lock (_sync)
                    {
                        session.Id = "S" + (++_seq);
                        _sessions.Add(session);
                        Send(session, new JSONBase { RequestActionType = RequestType.Auth_session });
                    }
                    new Thread(() => ReadLoop(session)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// Reads bytes, cuts a frame at each trailer and handles it; a frame may span reads.
        /// </summary>
        private void ReadLoop(CtiSession session)
        {
            var pending = new List<byte>();
            var buffer = new byte[32768];
            try
            {
                Stream stream = session.Client.GetStream();
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.AddRange(buffer.Take(read));
                    int end;
                    while ((end = IndexOf(pending, FrameEnd)) >= 0)
                    {
                        string frame = Encoding.UTF8.GetString(pending.GetRange(0, end).ToArray()).Trim();
                        pending.RemoveRange(0, end + FrameEnd.Length);
                        lock (_sync)
                        {
                            Handle(session, frame);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("CTI: " + session.Id + " " + e.Message);
            }

            lock (_sync)
            {
                _sessions.Remove(session);
                session.Client.Close();
                if (session.User != null)
                {
                    Logout(session);
                }
            }
        }

        private static int IndexOf(List<byte> data, byte[] token)
        {
            for (int i = 0; i + token.Length <= data.Count; i++)
            {
                int j = 0;
                while (j < token.Length && data[i + j] == token[j]) j++;
                if (j == token.Length) return i;
            }
            return -1;
        }

        private void Send(CtiSession session, IJSONRequest message)
        {
            if (message.RequestActionType != RequestType.Auth_reply)
            {
                message.SessionID = session.Id;
            }
            byte[] bytes = new JSONData(message).ToByte();
            try
            {
                session.Client.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("CTI: " + session.Id + " " + e.Message);
            }
        }

        /// <summary>
        /// Sends to every session logged in as one of the users.
        /// </summary>
        private void SendTo(IEnumerable<string> usernames, Func<CtiSession, IJSONRequest> message)
        {
            var names = new HashSet<string>(usernames);
            foreach (CtiSession session in _sessions.Where(s => s.User != null && names.Contains(s.User.Username)).ToList())
            {
                Send(session, message(session));
            }
        }

        private CtiUser FindUser(string username)
        {
            return _users.FirstOrDefault(u => u.Username == username);
        }

        private string NextId(string prefix)
        {
            return prefix + (++_seq);
        }

        private static string Now()
        {
            return DateUtility.DateFormatNumbers(DateTime.Now);
        }

        private static T Read<T>(string frame) where T : class
        {
            return JSONHelper.JSONToObject<T>(frame);
        }

        #endregion

        #region Dispatch

        private void Handle(CtiSession session, string frame)
        {
            RequestType action;
            try
            {
                action = new JSONData(frame).Action;
            }
            catch (Exception)
            {
                Console.WriteLine("CTI: unreadable frame " + frame);
                return;
            }
            Console.WriteLine("CTI: " + session.Id + " " + action);

            if (action == RequestType.Auth_request)
            {
                Login(session, Read<JSONLoginRequest>(frame));
                return;
            }
            // A link that is not logged in (say one the client's connector opened again by itself)
            // gets no pong, so the client's keep-alive logs in again.
            if (action == RequestType.Keepalive_ping && session.User != null)
            {
                var pong = new JSONPongResponse();
                pong.Body.TimeStamp = Read<JSONPingRequest>(frame).Body.TimeStamp;
                Send(session, pong);
                return;
            }
            if (session.User == null)
            {
                return;
            }

            switch (action)
            {
                case RequestType.Auth_logout:
                    Logout(session);
                    Send(session, new JSONLogoutResponse());
                    session.User = null;
                    break;
                case RequestType.Contacts_request:
                    ContactList(session);
                    break;
                case RequestType.Contact_online_status:
                    ChangeChatStatus(session, Read<JSONChatStatusChangedResponse>(frame).Body);
                    break;
                case RequestType.Contact_get_status:
                    ContactStatus(session, Read<JSONContactStatusRequest>(frame).Body);
                    break;
                case RequestType.Contact_get_image:
                    ContactImage(session, Read<JSONContactImageRequest>(frame).Body);
                    break;
                case RequestType.Invite_request:
                    Invite(session, Read<JSONInvitationRequest>(frame).Body);
                    break;
                case RequestType.Invite_agree:
                    AnswerInvitation(session, Read<JSONContactInvitationAnswerRequest>(frame).Body);
                    break;
                case RequestType.Contact_delete:
                case RequestType.Contact_blacklist:
                case RequestType.Contact_unblacklist:
                    ChangeContact(session, action, Read<JSONContactDeleteRequest>(frame).Body);
                    break;
                case RequestType.Msg_room_add:
                    StartChat(session, Read<JSONStartChatRequest>(frame).Body);
                    break;
                case RequestType.Msg_conference_add:
                    StartConference(session, Read<JSONStartConferenceRequest>(frame).Body);
                    break;
                case RequestType.Msg_send:
                    SendMessage(session, Read<JSONSendFileMetadataRequest>(frame).Body);
                    break;
                case RequestType.Msg_ack:
                    ReadMessage(session, Read<JSONMessageReadRequest>(frame).Body);
                    break;
                case RequestType.Async_msg_binary_send:
                    ReceiveFile(session, Read<JSONSendFileDataRequest>(frame).Body);
                    break;
                case RequestType.Msg_room_set_topic:
                    ChangeTopic(session, Read<JSONChangeTopicRequest>(frame).Body);
                    break;
                case RequestType.Msg_add_partecipants:
                    AddPartecipants(session, Read<JSONAddPartecipantsRequest>(frame).Body);
                    break;
                case RequestType.Msg_conference_get_details:
                    ConferenceDetails(session, Read<JSONConferenceDetailsRequest>(frame).Body);
                    break;
                case RequestType.Msg_conference_get_latest:
                    LastConferences(session, Read<JSONLastConferencesRequest>(frame).Body);
                    break;
                case RequestType.Msg_chat_get_history:
                    ChatHistory(session, Read<JSONChatHistoryRequest>(frame).Body);
                    break;
                case RequestType.Msg_conference_get_history:
                    ConferenceHistory(session, Read<JSONConferenceHistoryRequest>(frame).Body);
                    break;
                case RequestType.Msg_rooms_get_pending:
                    PendingRooms(session);
                    break;
                case RequestType.Vpbx_ext_request:
                    AvailableExtensions(session);
                    break;
                case RequestType.Vpbx_ext_select:
                    SelectExtension(session, Read<JSONExtensionSelectionRequest>(frame));
                    break;
                case RequestType.Vpbx_monitor_start:
                    StartMonitoring(session);
                    break;
                case RequestType.Vpbx_monitor_stop:
                    session.Monitoring = false;
                    Send(session, new JSONVPbxMonitorStoppedResponse());
                    break;
                case RequestType.Vpbx_call_calls_status_request:
                    CallsStatus(session, Read<JSONCallsStatusRequest>(frame).Body);
                    break;
                case RequestType.Vpbx_call_new_call:
                    NewCall(session, Read<JSONNewCallRequest>(frame).Body);
                    break;
                case RequestType.Vpbx_call_hangup:
                    HangUp(Read<JSONCallHangUpRequest>(frame).Body);
                    break;
                case RequestType.Vpbx_call_park:
                    Park(session, Read<JSONCallParkRequest>(frame).Body);
                    break;
                case RequestType.Vpbx_call_unpark:
                    UnPark(session, Read<JSONCallUnParkRequest>(frame).Body);
                    break;
                case RequestType.Vpbx_call_transfer:
                    Transfer(session, Read<JSONCallTransferRequest>(frame).Body);
                    break;
                default:
                    HandlePreference(session, action, frame);
                    break;
            }
        }

        #endregion

        #region Session, presence and contacts

        private void Login(CtiSession session, JSONLoginRequest request)
        {
            CtiUser user = FindUser(request.Body.CTI);
            var reply = new JSONLoginResponse { ClientToken = request.ClientToken };
            reply.Body.CTI = request.Body.CTI;
            if (user == null || user.Password != request.Body.Password)
            {
                Send(session, reply);
                return;
            }

            bool wasOffline = !Online(user);
            session.User = user;
            reply.SessionID = session.Id;
            reply.Body.PBX = user.Pbx;
            reply.Body.ExtNum = user.Extension;
            reply.Body.OnlineStatus = ((int)ChatStatusOf(user)).ToString();
            Send(session, reply);
            if (wasOffline)
            {
                PushChatStatus(user);
            }
        }

        private void Logout(CtiSession session)
        {
            CtiUser user = session.User;
            session.User = null;
            session.Monitoring = false;
            if (!Online(user))
            {
                PushChatStatus(user);
            }
        }

        private bool Online(CtiUser user)
        {
            return _sessions.Any(s => s.User == user);
        }

        /// <summary>
        /// The status others see: offline without a session, and invisible shows as offline.
        /// </summary>
        private UserChatStatus ChatStatusOf(CtiUser user)
        {
            return !Online(user) || user.ChatStatus == UserChatStatus.Invisible ? UserChatStatus.Offline : user.ChatStatus;
        }

        private InvitationStatus? Relation(string owner, string contact)
        {
            InvitationStatus status;
            return _relations.TryGetValue(owner + "/" + contact, out status) ? status : (InvitationStatus?)null;
        }

        private void SetRelation(string owner, string contact, InvitationStatus status)
        {
            _relations[owner + "/" + contact] = status;
        }

        private bool Blocks(string owner, string contact)
        {
            return Relation(owner, contact) == InvitationStatus.BlackListed;
        }

        private JSONContact Contact(CtiUser owner, CtiUser user)
        {
            string[] names = (user.Name ?? user.Username).Split(new[] { ' ' }, 2);
            return new JSONContact
            {
                ContactCTI = user.Username,
                PbxID = user.Pbx,
                ExtensionNumber = user.Extension,
                FullName = user.Name,
                FirstName = names[0],
                LastName = names.Length > 1 ? names[1] : "",
                ImageHash = user.ImageHash,
                OnlineStatus = ((int)ChatStatusOf(user)).ToString(),
                Status = ((int)(Relation(owner.Username, user.Username) ?? InvitationStatus.New)).ToString(),
            };
        }

        private void ContactList(CtiSession session)
        {
            var reply = new JSONContactsListResponse();
            foreach (CtiUser user in _users.Where(u => u != session.User))
            {
                InvitationStatus? relation = Relation(session.User.Username, user.Username);
                if (relation != null && relation != InvitationStatus.Deleted && relation != InvitationStatus.SelfDeleted)
                {
                    reply.Body.Add(Contact(session.User, user));
                }
            }
            Send(session, reply);
        }

        private void ChangeChatStatus(CtiSession session, JSONChatStatus status)
        {
            session.User.ChatStatus = (UserChatStatus)Enum.Parse(typeof(UserChatStatus), status.OnlineStatus);
            PushChatStatus(session.User);
        }

        /// <summary>
        /// Tells the user's own sessions and those of its contacts the status it now shows.
        /// </summary>
        private void PushChatStatus(CtiUser user)
        {
            var to = _users.Where(u => u == user || Relation(u.Username, user.Username) == InvitationStatus.Confirmed).Select(u => u.Username);
            SendTo(to, s =>
            {
                var update = new JSONChatStatusChangedResponse(false);
                update.Body.ContactCTI = user.Username;
                update.Body.OnlineStatus = ((int)(s.User == user ? user.ChatStatus : ChatStatusOf(user))).ToString();
                return update;
            });
        }

        private void ContactStatus(CtiSession session, JSONContact contact)
        {
            CtiUser user = FindUser(contact.ContactCTI);
            var reply = new JSONContactStatusResponse();
            reply.Body = user == null ? new JSONContact { ContactCTI = contact.ContactCTI } : Contact(session.User, user);
            Send(session, reply);
        }

        private void ContactImage(CtiSession session, JSONContactImage image)
        {
            CtiUser user = FindUser(image.ContactCTI);
            var reply = new JSONContactImageUpdatedNotificationResponse();
            reply.Body.ContactCTI = image.ContactCTI;
            reply.Body.ImageHash = user?.ImageHash;
            reply.Body.ImageData = user?.ImageData;
            Send(session, reply);
        }

        /// <summary>
        /// The invitation's owner invites its contact: refused for an unknown user or one who
        /// blacklisted the owner; otherwise the contact is asked.
        /// </summary>
        private void Invite(CtiSession session, JSONInvitation invitation)
        {
            string owner = session.User.Username;
            CtiUser contact = FindUser(invitation.ContactCTI);
            var reply = new JSONInvitationReplyResponse();
            reply.Body = Invitation(session.User, contact, invitation.ContactCTI, InvitationStatus.Denied);
            if (contact != null && contact != session.User && !Blocks(contact.Username, owner))
            {
                bool confirmed = Relation(owner, contact.Username) == InvitationStatus.Confirmed;
                SetRelation(owner, contact.Username, confirmed ? InvitationStatus.Confirmed : InvitationStatus.Pending);
                if (!confirmed)
                {
                    SetRelation(contact.Username, owner, InvitationStatus.Waiting);
                    SendTo(new[] { contact.Username }, s =>
                    {
                        var submit = new JSONInvitationSubmitResponse();
                        submit.Body = Invitation(contact, session.User, owner, InvitationStatus.Waiting);
                        return submit;
                    });
                }
                reply.Body.InvitationStatus = ((int)Relation(owner, contact.Username)).ToString();
            }
            Send(session, reply);
        }

        /// <summary>
        /// The owner answers the invitation its contact sent.
        /// </summary>
        private void AnswerInvitation(CtiSession session, JSONInvitation answer)
        {
            string owner = session.User.Username;
            CtiUser contact = FindUser(answer.ContactCTI);
            if (contact == null || Relation(contact.Username, owner) != InvitationStatus.Pending)
            {
                return;
            }
            var status = (InvitationStatus)Enum.Parse(typeof(InvitationStatus), answer.InvitationStatus ?? "0");
            InvitationStatus theirs = status == InvitationStatus.Confirmed ? InvitationStatus.Confirmed
                : status == InvitationStatus.BlackListed ? InvitationStatus.SelfBlackListed : InvitationStatus.SelfDenied;
            SetRelation(owner, contact.Username, status);
            SetRelation(contact.Username, owner, theirs);
            NotifyInvitationStatus(session.User, contact);
            if (status == InvitationStatus.Confirmed)
            {
                PushChatStatus(session.User);
                PushChatStatus(contact);
            }
        }

        /// <summary>
        /// Tells both users of a pair how each now sees the other.
        /// </summary>
        private void NotifyInvitationStatus(CtiUser a, CtiUser b)
        {
            foreach (var pair in new[] { new[] { a, b }, new[] { b, a } })
            {
                SendTo(new[] { pair[0].Username }, s =>
                {
                    var status = new JSONContactInvitationStatusResponse();
                    status.Body = Invitation(pair[0], pair[1], pair[1].Username, Relation(pair[0].Username, pair[1].Username) ?? InvitationStatus.New);
                    return status;
                });
            }
        }

        private JSONInvitation Invitation(CtiUser owner, CtiUser contact, string contactCTI, InvitationStatus status)
        {
            return new JSONInvitation
            {
                OwnerCTI = owner.Username,
                OwnerLabel = owner.Name,
                OwnerNumber = owner.Extension,
                ContactCTI = contactCTI,
                ContactLabel = contact?.Name,
                ImageHash = contact?.ImageHash,
                ContactOnlineStatus = contact == null ? null : ((int)ChatStatusOf(contact)).ToString(),
                InvitationStatus = ((int)status).ToString(),
            };
        }

        /// <summary>
        /// Delete, blacklist or unblacklist a contact: the owner's view changes, the contact's view of
        /// the owner follows, and both are told.
        /// </summary>
        private void ChangeContact(CtiSession session, RequestType action, JSONInvitation request)
        {
            string owner = session.User.Username;
            CtiUser contact = FindUser(request.ContactCTI);
            if (contact == null)
            {
                return;
            }
            IJSONRequest reply;
            if (action == RequestType.Contact_delete)
            {
                SetRelation(owner, contact.Username, InvitationStatus.Deleted);
                SetRelation(contact.Username, owner, InvitationStatus.SelfDeleted);
                reply = new JSONContactDeletedResponse { Body = Invitation(session.User, contact, contact.Username, InvitationStatus.Deleted) };
            }
            else if (action == RequestType.Contact_blacklist)
            {
                SetRelation(owner, contact.Username, InvitationStatus.BlackListed);
                SetRelation(contact.Username, owner, InvitationStatus.SelfBlackListed);
                reply = new JSONContactBlacklistedResponse { Body = Invitation(session.User, contact, contact.Username, InvitationStatus.BlackListed) };
            }
            else
            {
                if (Blocks(owner, contact.Username))
                {
                    SetRelation(owner, contact.Username, InvitationStatus.Confirmed);
                    SetRelation(contact.Username, owner, InvitationStatus.Confirmed);
                }
                reply = new JSONContactUnblacklistedResponse { Body = Invitation(session.User, contact, contact.Username, Relation(owner, contact.Username) ?? InvitationStatus.New) };
            }
            SendTo(new[] { owner }, s => reply);
            SendTo(new[] { contact.Username }, s =>
            {
                var status = new JSONContactInvitationStatusResponse();
                status.Body = Invitation(contact, session.User, owner, Relation(contact.Username, owner) ?? InvitationStatus.New);
                return status;
            });
        }

        #endregion
    }
}
