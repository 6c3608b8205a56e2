/*
 * Socket messages reach these handlers through RegisterChatHandlers. Every known room lives in the
 * session's OpenChats, while Chats.ActiveChats holds the rooms shown in tabs. Incoming messages
 * and file metadata find or create their room through RoomOf and GetOrCreateRoom, and a message
 * whose id the room already holds is dropped. A live message from someone else is counted as
 * unread, stored, put in a tab without focus and announced by MessageReceived; history answers
 * pass the same path already read. A file is sent in two steps: SendFile records it in
 * _pendingFiles and sends its metadata, and when the server echoes that metadata back from this
 * user, OnFileMetadata sends the data under the new message id. ClearSessionData empties the
 * shared collections when a session ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridaTix.Client;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Encryption;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Private chats, conferences and file attachments: keeps the chats and conferences view
    /// models current from the socket session.
    /// </summary>
    public partial class CoreManager
    {
        /// <summary>
        /// ActiveChats holds only the rooms in tabs, a subset of the session's OpenChats, which
        /// FindRoom searches.
        /// </summary>
        private readonly ChatsViewModel _chats = new ChatsViewModel();
        /// <summary>
        /// Filled only by the latest-conferences answer, which clears it first.
        /// </summary>
        private readonly MTObservableCollection<ConferenceViewModel> _conferences = new MTObservableCollection<ConferenceViewModel>();

        /// <summary>Files whose metadata was sent and whose data waits for the message id, by room and name.</summary>
        private readonly Dictionary<string, FileData> _pendingFiles = new Dictionary<string, FileData>();

        /// <summary>The chats shown in the tabs.</summary>
        public ChatsViewModel Chats { get { return _chats; } }

        /// <summary>The latest conferences.</summary>
        public MTObservableCollection<ConferenceViewModel> Conferences { get { return _conferences; } }

        public event ChatRoomHandler ChatRoomOpened;
        public event MessageHandler MessageReceived;
        public event FileAvailableHandler FileAvailable;

        private void RegisterChatHandlers()
        {
            // A new private room is opened with focus, so the window is told.
            On(RequestType.Msg_room_added, m => OpenRoom(GetOrCreateRoom(((JSONChatStartedResponse)m).Body, false)));
            On(RequestType.Msg_conference_added, m => OpenRoom(GetOrCreateRoom(((JSONConferenceStartedResponse)m).Body, true)));
            On(RequestType.Msg_conference_details_list, m =>
            {
                // Conference details also ask for the room's history from the period recorded in
                // MessagesRetrievedDate.
                ChatViewModel room = GetOrCreateRoom(((JSONConferenceDetailsResponse)m).Body, true);
                OpenRoom(room);
                RequestHistory(room, room.MessagesRetrievedDate);
            });
            On(RequestType.Msg_forward, m =>
            {
                // Msg_forward carries either file metadata or a text message; the runtime type
                // decides which handler runs.
                if (m is JSONFileMetadataReceivedResponse)
                    OnFileMetadata(((JSONFileMetadataReceivedResponse)m).Body);
                else
                    OnMessage(((JSONMessageReceivedResponse)m).Body, true);
            });
            On(RequestType.Msg_ack, m =>
            {
                // A read receipt for an unknown room or message is ignored.
                JSONMessage ack = ((JSONMessageReadResponse)m).Body;
                MessageViewModel message = FindMessage(ack.RoomID, ack.MessageID);
                if (message != null)
                    message.IsRead = true;
            });
            On(RequestType.Msg_room_topic_changed, m =>
            {
                JSONRoomInfo info = ((JSONTopicChangedResponse)m).Body;
                // A topic change updates both the open room and every listed conference with the
                // same id; either may be missing.
                ChatViewModel room = FindRoom(info.Id);
                if (room != null)
                    room.Title = info.Topic;
                foreach (ConferenceViewModel conference in _conferences.Where(c => c.Id == info.Id))
                    conference.Topic = info.Topic;
            });
            On(RequestType.Msg_partecipants_changed, m =>
            {
                JSONRoomInfo info = ((JSONPartecipantsChangedResponse)m).Body;
                ChatViewModel room = FindRoom(info.Id);
                if (room != null)
                    AddRecipients(room, info.Recipients);
            });
            On(RequestType.Msg_chat_history_list, m => OnHistory(((JSONChatHistoryListResponse)m).Body));
            On(RequestType.Msg_conference_history_list, m => OnHistory(((JSONConferenceMessagesHistoryResponse)m).Body));
            On(RequestType.Msg_conference_latest_list, m =>
            {
                // The list is rebuilt from scratch and a null body leaves it empty; SectionLoaded
                // then tells the data loader the conferences section is done.
                _conferences.Clear();
                foreach (JSONRoomInfo info in ((JSONLastConferencesListResponse)m).Body ?? new List<JSONRoomInfo>())
                    _conferences.Add(new ConferenceViewModel() { Id = info.Id, Topic = info.Topic, ConferenceDate = ParseTime(info.RoomDate) });
                SectionLoaded(DataLoader.CONFERENCES_KEY);
            });
            On(RequestType.Msg_rooms_pending_list, m =>
            {
                foreach (JSONRoomInfo info in ((JSONRoomsWithPendingResponse)m).Body ?? new List<JSONRoomInfo>())
                {
                    // The room type is compared as the string of ChatType.Conference's integer
                    // value; pending messages are handled as live ones, so they count as unread.
                    GetOrCreateRoom(info, info.RoomType == ((int)ChatType.Conference).ToString());
                    foreach (JSONMessage message in info.Messages ?? new List<JSONMessage>())
                        OnMessage(message, true);
                }
            });
            On(RequestType.Msg_binary_ack, m =>
            {
                JSONFileData data = ((JSONFileSentResponse)m).Body;
                // The cast gives null for a text message, which is then ignored; a file message
                // becomes available once its data is acknowledged.
                FileMessageViewModel file = FindMessage(data.RoomID, data.MessageID) as FileMessageViewModel;
                if (file != null)
                    file.IsAvailable = true;
            });
        }

        #region Rooms

        private ChatViewModel FindRoom(string roomID)
        {
            return _session.OpenChats.FirstOrDefault(r => r.RoomID == roomID);
        }

        private MessageViewModel FindMessage(string roomID, string messageID)
        {
            ChatViewModel room = FindRoom(roomID);
            // Null when the room is unknown or holds no message with that id; OfType skips room
            // items that are not messages.
            return room == null ? null : room.Messages.OfType<MessageViewModel>().FirstOrDefault(x => x.Id == messageID);
        }

        private ChatViewModel GetOrCreateRoom(JSONRoomInfo info, bool isConference)
        {
            // An existing room keeps its start date and is not stored again, but its title and
            // recipients are refreshed from every info passed in.
            ChatViewModel room = FindRoom(info.Id);
            if (room == null)
            {
                room = new ChatViewModel(info.Id, isConference);
                room.Sender = _session.ConnectedUser;
                room.StartedOn = ParseTime(info.RoomDate);
                _session.OpenChats.Add(room);
                // The room is written to the store only when it is first created.
                _store.InsertChatRoom(OSUser, _session.UserLogged, info, _session.SessionID);
            }
            room.Title = info.Topic;
            AddRecipients(room, info.Recipients);
            return room;
        }

        private void AddRecipients(ChatViewModel room, List<JSONRecipient> recipients)
        {
            foreach (JSONRecipient recipient in recipients ?? new List<JSONRecipient>())
            {
                // The logged user and recipients already present are skipped, so repeated lists
                // add nobody twice; an unknown contact is made from the message's CTI and name.
                if (recipient.CTI == _session.UserLogged || room.Recipients.Any(r => r.CTIUserID == recipient.CTI))
                    continue;
                room.AddRecipient(FindContact(recipient.CTI) ?? new UserViewModel() { CTIUserID = recipient.CTI, FullName = recipient.FullName });
            }
        }

        /// <summary>Shows a room in the tabs and, with focus (a room the user opens), tells the window.</summary>
        private void OpenRoom(ChatViewModel room, bool focus = true)
        {
            // The Contains test keeps a room from taking two tabs; with focus false the tab is
            // added without telling the window.
            if (!_chats.ActiveChats.Contains(room))
                _chats.ActiveChats.Add(room);
            if (focus && ChatRoomOpened != null)
                ChatRoomOpened(new ChatRoomEventArgs() { ChatRoom = room });
        }

        /// <summary>The room a message belongs to; a private room the server opened for it is made from the message.</summary>
        private ChatViewModel RoomOf(JSONMessage message)
        {
            ChatViewModel room = FindRoom(message.RoomID);
            if (room != null)
                return room;
            // A room unknown to the client is made from the message alone, with the sender as its
            // only recipient and the message's topic and room type.
            var info = new JSONRoomInfo() { Id = message.RoomID, Topic = message.Topic, RoomType = message.RoomType, Recipients = new List<JSONRecipient>() { new JSONRecipient() { CTI = message.SenderCTI, FullName = message.SenderName } } };
            return GetOrCreateRoom(info, message.RoomType == ((int)ChatType.Conference).ToString());
        }

        /// <summary>
        /// An empty or unparsable time falls back to now, so a bad time never throws out of a
        /// handler.
        /// </summary>
        private static DateTime ParseTime(string time)
        {
            try
            {
                return string.IsNullOrEmpty(time) ? DateTime.Now : DateUtility.DateFormatNumbers(time);
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        #endregion

        #region Messages

        private void OnMessage(JSONMessage message, bool live)
        {
            ChatViewModel room = RoomOf(message);
            // A message already in the room, e.g. one that came in the pending list and again in
            // history, is dropped.
            if (room.Messages.OfType<MessageViewModel>().Any(x => x.Id == message.MessageID))
                return;
            bool isMine = message.SenderCTI == _session.UserLogged;
            var item = new MessageViewModel()
            {
                Id = message.MessageID,
                Text = message.MessageText,
                SenderCTI = message.SenderCTI,
                SentDate = ParseTime(message.MessageTime),
                IsMine = isMine,
                IsRead = !live,
            };
            room.AddMessage(item);
            // History and own messages stop here: they are not counted, stored, put in a tab or
            // announced.
            if (!live || isMine)
                return;
            room.UnReadMessages++;
            _store.StoreMessage(OSUser, _session.UserLogged, message, false);
            OpenRoom(room, false);
            if (MessageReceived != null)
                MessageReceived(new MessageEventArgs() { SentMessage = message, SessionID = _session.SessionID });
        }

        private void OnHistory(JSONRoomInfo info)
        {
            foreach (JSONMessage message in info.Messages ?? new List<JSONMessage>())
            {
                // History entries without a room id take the answer's room id, so RoomOf finds the
                // right room.
                if (string.IsNullOrEmpty(message.RoomID))
                    message.RoomID = info.Id;
                OnMessage(message, false);
            }
        }

        /// <summary>Starts a private chat with a contact, or shows the one already open.</summary>
        public void StartChat(UserViewModel user)
        {
            // Only a private room with this contact among its recipients is reused; otherwise the
            // server is asked, and its Msg_room_added answer opens the room.
            ChatViewModel room = _session.OpenChats.FirstOrDefault(r => !r.IsConference && r.Recipients.Any(u => u.CTIUserID == user.CTIUserID));
            if (room != null)
                OpenRoom(room);
            else
                _connection.SendChatRoomRequest(user.CTIUserID);
        }

        public void SendMessage(ChatRoomViewModel room, string text)
        {
            room.PrepareForMessageSend();
            _connection.SendMessageRequest(room.RoomID, text);
        }

        /// <summary>Acknowledges every message of the room not read yet.</summary>
        public void MarkAsRead(ChatRoomViewModel room)
        {
            // ToList takes a snapshot before the loop changes IsRead; own, already read and
            // id-less messages are skipped, and each other message sends one read receipt naming
            // its sender.
            foreach (MessageViewModel message in room.Messages.OfType<MessageViewModel>().Where(x => !x.IsRead && !x.IsMine && !string.IsNullOrEmpty(x.Id)).ToList())
            {
                _connection.SendMessageReadRequest(room.RoomID, message.Id, message.SenderCTI);
                message.IsRead = true;
            }
            // The counter is reset even when no receipt was sent.
            room.UnReadMessages = 0;
        }

        /// <summary>Asks for the messages of a room since the start of the period.</summary>
        public void RequestHistory(ChatRoomViewModel room, HistoryItems period)
        {
            // The period is kept on the room, so the conference details handler asks again from
            // the same period.
            room.MessagesRetrievedDate = period;
            string fromDate = DateUtility.DateFormatNumbers(DateUtility.GetDateGroupDate(period));
            if (room.IsConference)
                _connection.SendConferenceMessageHistoryRequest(room.RoomID, fromDate);
            else if (room.Recipients.Count > 0)
                _connection.SendChatMessageHistoryRequest(room.Recipients[0].CTIUserID, fromDate);
        }

        #endregion

        #region Conferences

        public void StartConference(string topic, List<string> recipients)
        {
            _connection.SendConferenceRequest(topic, recipients);
        }

        public void ChangeTopic(string roomID, string topic)
        {
            _connection.SendChangeTopicRequest(roomID, topic);
        }

        public void AddParticipants(string roomID, List<string> recipients)
        {
            _connection.SendAddPartecipantsRequest(roomID, recipients);
        }

        /// <summary>Opens a conference of the list, asking the server for its details the first time.</summary>
        public void OpenConference(ConferenceViewModel conference)
        {
            // A room already known is only shown; otherwise the details request is answered by
            // Msg_conference_details_list, which creates the room, opens it and loads its history.
            ChatViewModel room = FindRoom(conference.Id);
            if (room != null)
                OpenRoom(room);
            else
                _connection.SendConferenceDetailsRequest(conference.Id);
        }

        #endregion

        #region Files

        /// <summary>Sends a file's metadata; its data follows once the server gives the message id.</summary>
        public void SendFile(string roomID, string path)
        {
            var file = new FileData() { FileName = Path.GetFileName(path) };
            // The FileData holds only the bare name, and the hashes are given the file's absolute
            // folder with a trailing separator.
            file.CalculateHashes(Path.GetDirectoryName(Path.GetFullPath(path)) + Path.DirectorySeparatorChar);
            lock (_pendingFiles)
                _pendingFiles[roomID + "|" + file.FileName] = file;
            _connection.SendFileMetadataRequest(roomID, file);
        }

        private void OnFileMetadata(JSONFileMetadata metadata)
        {
            ChatViewModel room = RoomOf(metadata);
            bool isMine = metadata.SenderCTI == _session.UserLogged;
            var file = new FileMessageViewModel()
            {
                Id = metadata.MessageID,
                SenderCTI = metadata.SenderCTI,
                SentDate = ParseTime(metadata.MessageTime),
                IsMine = isMine,
                IsRead = false,
                FileInfo = new FileData() { FileName = metadata.FileName, HashData = metadata.FileHash, RealFileSize = ParseSize(metadata.FileRealSize), EncryptedFileSize = ParseSize(metadata.FileEncryptedSize) },
            };
            room.AddMessage(file);
            room.AddAttachment(file);

            FileData pending;
            lock (_pendingFiles)
            {
                string key = metadata.RoomID + "|" + metadata.FileName;
                // Only this user's own metadata takes a pending entry, which is removed, so the
                // data is sent once per send.
                if (isMine && _pendingFiles.TryGetValue(key, out pending))
                    _pendingFiles.Remove(key);
                else
                    pending = null;
            }
            // The data request is sent after the lock is released, under the message id the server
            // gave.
            if (pending != null)
                _connection.SendFileDataRequest(metadata.RoomID, metadata.MessageID, pending);
            // Own files stop here; files from others are stored and their room is put in a tab
            // without focus.
            if (isMine)
                return;
            _store.StoreFileMetadata(OSUser, _session.UserLogged, metadata, false);
            OpenRoom(room, false);
        }

        private static long ParseSize(string size)
        {
            long value;
            // A null or non-numeric size becomes 0.
            return long.TryParse(size, out value) ? value : 0;
        }

        /// <summary>
        /// Downloads an attachment through the web API into the download folder; FileAvailable
        /// tells where it is.
        /// </summary>
        public void DownloadFile(FileMessageViewModel file, FileActionType actionType)
        {
            file.IsDownloading = true;
            JSONAPIFileData data = _api.GetChatAttachmentDownload(file.ChatRoom.RoomID, file.Id, file.FileInfo.FileName, file.FileInfo.HashData, file.FileInfo.RealFileSize.ToString(), file.FileInfo.EncryptedFileSize.ToString());
            // A failed or empty answer clears the downloading flag and returns without raising
            // FileAvailable.
            if (data == null || string.IsNullOrEmpty(data.FileData))
            {
                file.IsDownloading = false;
                return;
            }
            string path = Path.Combine(FileUtility.GetDownloadFolder(), file.FileInfo.FileName);
            // The answer's base64 text is decoded and decrypted, then saved under the attachment's
            // name in the download folder.
            FileUtility.SaveBinaryFile(path, Encryptor.DecryptFile(Convert.FromBase64String(data.FileData)));
            file.IsDownloading = false;
            if (FileAvailable != null)
                FileAvailable(new FileAvailableEventArgs() { FileMessage = file, FilePath = path, ActionType = actionType });
        }

        #endregion

        /// <summary>Drops what belonged to the session that ended.</summary>
        private void ClearSessionData()
        {
            // The session's Clear comes last, after the contacts, blacklist, conferences and tabs
            // are emptied.
            _contacts.Clear();
            _blackListed.Clear();
            _conferences.Clear();
            _chats.ActiveChats.Clear();
            _session.Clear();
        }
    }
}
