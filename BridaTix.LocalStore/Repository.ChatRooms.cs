/*
 * Stores and reads chat rooms, their recipients and their messages in the local database, each
 * scoped to an owner identified by a CTI user ID. Every method first calls EnsureDBConnected, then
 * works on _db, where ownership is matched by joining rows to ChatUsers on UserId and filtering on
 * CTIUserID. The write methods add a row only when no match exists and report success as a
 * positive SaveChanges count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BridaTix.Common.JSON;
using BridaTix.LocalStore.Models;
using BridaTix.Common;
using System.Data.Entity;

namespace BridaTix.LocalStore
{
    public partial class Repository : IDisposable
    {
        /// <summary>
        /// Returns true when the room already exists or when the new row was saved. The owner must
        /// resolve through GetChatUserFromCTI before a new room is built, because its Id is read
        /// for UserId.
        /// </summary>
        public bool InsertChatRoom(string osUser, string ownerCTI, JSONRoomInfo roomInfo, string starterSessionID)
        {
            EnsureDBConnected();
            int result = 0;

            ChatRoom existingChatroom = GetChatRoom(osUser, ownerCTI, roomInfo.Id);

            ChatUser user = GetChatUserFromCTI(ownerCTI);

            if (existingChatroom == null)
            {
                existingChatroom = new ChatRoom();
                existingChatroom.Id = roomInfo.Id; //MUST BE GIVEN HERE, since this ID will be linked by foreign key by all child rows.
                existingChatroom.UserId = user.Id;

                existingChatroom.RoomType = roomInfo.RoomType;

                existingChatroom.StarterSessionID = starterSessionID;

                // A missing topic is stored as an empty string, not null.
                existingChatroom.Topic = string.IsNullOrEmpty(roomInfo.Topic) ? "" : roomInfo.Topic;
                if (string.IsNullOrEmpty(roomInfo.RoomDate))
                {
                    existingChatroom.RoomDate = DateUtility.DateFormatNumbers(DateTime.Now);//when initiated locally in offline mode
                }
                else
                {
                    existingChatroom.RoomDate = roomInfo.RoomDate;//when received from server in json, or from AddRoom
                }

                _db.AddToChatRooms(existingChatroom);
                result = SaveChanges();
            }
            else
            {
                // An existing room counts as success, and its stored fields are left unchanged.
                result = 1;
            }

            return result > 0;
        }

        /// <summary>
        /// Builds new ChatUser objects that carry only the recipient's CTI and FullName. Their
        /// other properties, including Id, are left at defaults.
        /// </summary>
        public List<ChatUser> GetRoomRecipients(string osUser, string ownerCTI, string roomID)
        {
            EnsureDBConnected();

            var recipents = from r in _db.Recipients
                            join u in _db.ChatUsers
                            on r.UserId equals u.Id
                            where r.RoomID == roomID && u.CTIUserID == ownerCTI
                            select r;


            var friendsList = recipents.ToList<Recipient>();
            var users = new List<ChatUser>();

            foreach (var friend in friendsList)
            {
                var user = new ChatUser();
                user.CTIUserID = friend.CTI;
                user.FullName = friend.FullName;

                users.Add(user);
            }

            return users;

        }

        public bool EnsureRecipientExists(string osUser, string ownerCTI, string roomID, string cti, string fullName)
        {
            EnsureDBConnected();
            int result = 0;

            var owner = GetChatUserFromCTI(ownerCTI);

            var existingRecipients = from r in _db.Recipients
                                     join u in _db.ChatUsers
                                     on r.UserId equals u.Id
                                     where r.RoomID == roomID && r.CTI == cti && u.CTIUserID == ownerCTI
                                     select r;


            // At most one recipient per room, CTI and owner is expected, so only the first match
            // is used.
            var existingRecipient = existingRecipients.FirstOrDefault();

            if (existingRecipient == null)
            {
                existingRecipient = new Recipient();
                existingRecipient.RoomID = roomID;
                existingRecipient.UserId = owner.Id;
                existingRecipient.CTI = cti;
                existingRecipient.FullName = fullName;
                _db.AddToRecipients(existingRecipient);
                result = SaveChanges();
            }
            else if (!string.IsNullOrEmpty(fullName))
            {
                existingRecipient.FullName = fullName;
                result = SaveChanges();
            }

            return result > 0;
        }

        public List<Message> GetMessages(string osUser, string ownerCTI, string roomID, string fromTime = "")
        {
            EnsureDBConnected();

            // An empty fromTime turns the time filter off, so every message in the room is
            // returned.
            var isDateMissing = string.IsNullOrEmpty(fromTime);

            // MsgTime is compared to fromTime as an ordinal string, and the bound is inclusive (>=
            // 0).
            var messages = from m in _db.Messages
                           join u in _db.ChatUsers
                           on m.UserId equals u.Id
                           where m.RoomID == roomID && u.CTIUserID == ownerCTI && (isDateMissing || string.Compare(m.MsgTime, fromTime, StringComparison.Ordinal) >= 0)
                           select m;

            return messages.ToList<Message>();
        }
    }
}
