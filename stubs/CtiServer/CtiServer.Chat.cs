// CTI server stand-in, chat part: private rooms and conferences, messages relayed to every member,
// read acks, attachments and the history of what was relayed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridaTix.Common;
using BridaTix.Common.JSON;

namespace BridaTix.Stubs
{
    /// <summary>
    /// A private chat or a conference and everything relayed in it.
    /// </summary>
    public class CtiRoom
    {
        public string Id;
        public ChatType Type;
        public string Topic;
        public string Date;
        public readonly List<string> Members = new List<string>();
        public readonly List<JSONFileMetadata> Messages = new List<JSONFileMetadata>();
        /// <summary>Member → ids of the messages it has not acknowledged.</summary>
        public readonly Dictionary<string, HashSet<string>> Unread = new Dictionary<string, HashSet<string>>();
    }

    public partial class CtiServer
    {
        private readonly List<CtiRoom> _rooms = new List<CtiRoom>();

        private JSONRoomInfo RoomInfo(CtiRoom room, bool withMessages = false, string fromDate = null)
        {
            return new JSONRoomInfo
            {
                Id = room.Id,
                Topic = room.Topic,
                RoomType = ((int)room.Type).ToString(),
                RoomDate = room.Date,
                Recipients = room.Members.Select(m => new JSONRecipient { CTI = m, FullName = FindUser(m)?.Name }).ToList(),
                Messages = withMessages
                    ? room.Messages.Where(m => string.CompareOrdinal(m.MessageTime, fromDate ?? "") >= 0).Cast<JSONMessage>().ToList()
                    : null,
            };
        }

        /// <summary>
        /// The room, when the user is one of its members.
        /// </summary>
        private CtiRoom MemberRoom(CtiSession session, string roomID)
        {
            CtiRoom room = _rooms.FirstOrDefault(r => r.Id == roomID && r.Members.Contains(session.User.Username));
            if (room == null)
            {
                Send(session, new JSONMessageErrorResponse { Body = new JSONRoomInfo { Id = roomID } });
            }
            return room;
        }

        private CtiRoom PrivateRoom(string a, string b)
        {
            return _rooms.FirstOrDefault(r => r.Type == ChatType.Private && r.Members.Contains(a) && r.Members.Contains(b));
        }

        private CtiRoom NewRoom(ChatType type, string topic, IEnumerable<string> members)
        {
            var room = new CtiRoom { Id = NextId("R"), Type = type, Topic = topic, Date = Now() };
            room.Members.AddRange(members.Distinct());
            _rooms.Add(room);
            return room;
        }

        private IEnumerable<string> Listed(IEnumerable<JSONRecipient> recipients)
        {
            return (recipients ?? new List<JSONRecipient>()).Select(r => r.CTI).Where(cti => FindUser(cti) != null);
        }

        private void StartChat(CtiSession session, List<JSONRecipient> recipients)
        {
            string other = Listed(recipients).FirstOrDefault();
            if (other == null || other == session.User.Username)
            {
                Send(session, new JSONMessageErrorResponse());
                return;
            }
            CtiRoom room = PrivateRoom(session.User.Username, other)
                ?? NewRoom(ChatType.Private, "", new[] { session.User.Username, other });
            Send(session, new JSONChatStartedResponse { Body = RoomInfo(room) });
        }

        private void StartConference(CtiSession session, JSONRoomInfo request)
        {
            CtiRoom room = NewRoom(ChatType.Conference, request.Topic, new[] { session.User.Username }.Concat(Listed(request.Recipients)));
            SendTo(room.Members, s => new JSONConferenceStartedResponse { Body = RoomInfo(room) });
        }

        private void ChangeTopic(CtiSession session, JSONRoomInfo request)
        {
            CtiRoom room = MemberRoom(session, request.Id);
            if (room != null)
            {
                room.Topic = request.Topic;
                SendTo(room.Members, s => new JSONTopicChangedResponse { Body = RoomInfo(room) });
            }
        }

        private void AddPartecipants(CtiSession session, JSONRoomInfo request)
        {
            CtiRoom room = MemberRoom(session, request.Id);
            if (room != null)
            {
                room.Members.AddRange(Listed(request.Recipients).Where(m => !room.Members.Contains(m)).Distinct().ToList());
                SendTo(room.Members, s => new JSONPartecipantsChangedResponse { Body = RoomInfo(room) });
            }
        }

        /// <summary>
        /// Stamps a text or attachment message and relays it to every member, the sender included,
        /// except to members who blacklisted the sender. An attachment's text is empty, as the client stores it.
        /// </summary>
        private void SendMessage(CtiSession session, JSONFileMetadata message)
        {
            CtiRoom room = MemberRoom(session, message.RoomID);
            if (room == null)
            {
                return;
            }
            string sender = session.User.Username;
            message.MessageID = NextId("M");
            message.SenderCTI = sender;
            message.SenderName = session.User.Name;
            message.Topic = room.Topic;
            message.RoomType = ((int)room.Type).ToString();
            message.MessageTime = Now();
            if (!string.IsNullOrEmpty(message.FileName)) message.MessageText = "";
            room.Messages.Add(message);

            var to = room.Members.Where(m => m == sender || !Blocks(m, sender)).ToList();
            foreach (string member in to.Where(m => m != sender))
            {
                if (!room.Unread.ContainsKey(member))
                {
                    room.Unread[member] = new HashSet<string>();
                }
                room.Unread[member].Add(message.MessageID);
            }
            SendTo(to, s => string.IsNullOrEmpty(message.FileName)
                ? (IJSONRequest)new JSONMessageReceivedResponse { Body = message }
                : new JSONFileMetadataReceivedResponse { Body = message });
        }

        /// <summary>
        /// A member read a message: it is no longer pending for it, and the sender is told.
        /// </summary>
        private void ReadMessage(CtiSession session, JSONMessage ack)
        {
            CtiRoom room = MemberRoom(session, ack.RoomID);
            JSONFileMetadata message = room?.Messages.FirstOrDefault(m => m.MessageID == ack.MessageID);
            if (message == null)
            {
                return;
            }
            HashSet<string> unread;
            if (room.Unread.TryGetValue(session.User.Username, out unread))
            {
                unread.Remove(message.MessageID);
            }
            SendTo(new[] { message.SenderCTI, session.User.Username }, s => new JSONMessageReadResponse
            {
                Body = new JSONMessage { RoomID = room.Id, MessageID = message.MessageID, SenderCTI = message.SenderCTI, ReceiverCTI = session.User.Username },
            });
        }

        /// <summary>
        /// Keeps an attachment's data in the "attachments" folder beside the users file, named by its
        /// hash, where the web-API stand-in reads it for download.
        /// </summary>
        private void ReceiveFile(CtiSession session, JSONFileData file)
        {
            CtiRoom room = MemberRoom(session, file.RoomID);
            if (room == null)
            {
                return;
            }
            string folder = Path.Combine(_folder, "attachments");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, Path.GetFileName(file.FileHash)), file.FileData ?? "");
            file.FileData = null;
            file.FileStatus = "1";
            Send(session, new JSONFileSentResponse { Body = file });
        }

        private void ConferenceDetails(CtiSession session, JSONRoomInfo request)
        {
            CtiRoom room = MemberRoom(session, request.Id);
            if (room != null)
            {
                Send(session, new JSONConferenceDetailsResponse { Body = RoomInfo(room) });
            }
        }

        /// <summary>
        /// The user's conferences opened or written in since the date.
        /// </summary>
        private void LastConferences(CtiSession session, JSONTemporalData request)
        {
            string from = request.StartDate ?? "";
            var rooms = _rooms.Where(r => r.Type == ChatType.Conference && r.Members.Contains(session.User.Username)
                && (string.CompareOrdinal(r.Date, from) >= 0 || r.Messages.Any(m => string.CompareOrdinal(m.MessageTime, from) >= 0)));
            Send(session, new JSONLastConferencesListResponse { Body = rooms.Select(r => RoomInfo(r)).ToList() });
        }

        private void ChatHistory(CtiSession session, JSONTemporalData request)
        {
            CtiRoom room = PrivateRoom(session.User.Username, request.CTI);
            var reply = new JSONChatHistoryListResponse();
            reply.Body = room == null
                ? new JSONRoomInfo { RoomType = ((int)ChatType.Private).ToString(), Messages = new List<JSONMessage>() }
                : RoomInfo(room, true, request.StartDate);
            Send(session, reply);
        }

        private void ConferenceHistory(CtiSession session, JSONTemporalData request)
        {
            CtiRoom room = MemberRoom(session, request.RoomID);
            if (room != null)
            {
                Send(session, new JSONConferenceMessagesHistoryResponse { Body = RoomInfo(room, true, request.StartDate) });
            }
        }

        /// <summary>
        /// The rooms holding messages the user has not acknowledged, with those messages.
        /// </summary>
        private void PendingRooms(CtiSession session)
        {
            string user = session.User.Username;
            var reply = new JSONRoomsWithPendingResponse();
            foreach (CtiRoom room in _rooms.Where(r => r.Unread.ContainsKey(user) && r.Unread[user].Count > 0))
            {
                JSONRoomInfo info = RoomInfo(room);
                info.Messages = room.Messages.Where(m => room.Unread[user].Contains(m.MessageID)).Cast<JSONMessage>().ToList();
                reply.Body.Add(info);
            }
            Send(session, reply);
        }
    }
}
