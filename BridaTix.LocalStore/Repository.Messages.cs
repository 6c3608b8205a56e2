using BridaTix.LocalStore.Models;
using BridaTix.Common.JSON;
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;

namespace BridaTix.LocalStore
{
    /// <summary>
    /// Defines the repository class
    /// </summary>
    public partial class Repository : IDisposable
    {
        #region Instant Message Methods

        /// <summary>
        /// Stores the message in the local SQLite DB
        /// </summary>
        public bool StoreMessage(string osUser, string ownerCTI, JSONMessage message, bool isRead)
        {
            EnsureDBConnected();
            // The duplicate check is scoped to the owning CTI user, so the same message id can be
            // stored once for each owner.
            var roomMessageQ = from m in _db.Messages
                    join u in _db.ChatUsers on m.UserId equals u.Id
                    where m.Id == message.MessageID && u.CTIUserID == ownerCTI
                    select m;
            // This is looked up before the existence check. If the owner has no chat user row, the
            // insert below dereferences null.
            ChatUser currentUser = GetChatUserFromCTI(ownerCTI);
            if (!roomMessageQ.Any())
            {
                // insert message only if it doesn't exist [this can happen when PBX decides to throw OTI connection, and re-triggers ROOMTEXTINForwarded messages which were sent before ]

                Message entry = new Message();
                _db.AddToMessages(entry);

                // Update the entity with data from the JSON object
                entry.RoomID = message.RoomID;
                entry.UserId = currentUser.Id;
                entry.Id = message.MessageID; // PrimaryKey
                entry.SenderCTI = message.SenderCTI ?? "";  // The sender
                entry.SenderName = message.SenderName ?? ""; // The sender name
                entry.MsgText = message.MessageText; // The message
                entry.MsgTime = message.MessageTime; // The message date time
                // A status of "1" marks the message unread unless isRead is set. Any other value,
                // including null, stores it as read.
                entry.IsRead = isRead || (message.MessageStatus != "1"); // True if already read
                entry.FileName = "";
                entry.FileHash = "";
                entry.FileSize = "";
                entry.RealFileSize = "";
                entry.FileStatus = 0;

                // Save the database
                int ret = SaveChanges();
                // False when SaveChanges wrote no rows. True also covers the case where other
                // pending changes in the context were written alongside this one.
                return (ret > 0);
            }
            return false; // Entry already in the DB
        }

        /// <summary>
        /// Stores the file metadata in the local SQLite DB
        /// </summary>
        public bool StoreFileMetadata(string osUser, string ownerCTI, JSONFileMetadata message, bool isRead)
        {
            EnsureDBConnected();
            var roomMessageQ = from m in _db.Messages
                    join u in _db.ChatUsers on m.UserId equals u.Id
                    where m.Id == message.MessageID && u.CTIUserID == ownerCTI
                    select m;
            ChatUser currentUser = GetChatUserFromCTI(ownerCTI);
            if (!roomMessageQ.Any())
            {
                // insert file metadata only if it doesn't exist

                Message entry = new Message();
                _db.AddToMessages(entry);
                // Update the entity with data from the JSON object
                entry.RoomID = message.RoomID;
                entry.UserId = currentUser.Id;
                entry.Id = message.MessageID; // PrimaryKey
                entry.SenderCTI = message.SenderCTI ?? "";  // The sender
                entry.SenderName = message.SenderName ?? ""; // The sender name
                entry.MsgText = "";
                entry.MsgTime = message.MessageTime; // The message date time
                entry.IsRead = isRead || (message.MessageStatus != "1"); // True if already read
                entry.FileName = message.FileName;
                entry.FileHash = message.FileHash;
                entry.RealFileSize = message.FileRealSize;
                entry.FileSize = message.FileEncryptedSize;
                // A missing status is stored as 0. A non-numeric string throws FormatException
                // before anything is saved.
                entry.FileStatus = Convert.ToInt32(message.FileStatus ?? "0");
                // Save the database
                int ret = SaveChanges();
                return (ret > 0);
            }
            return false; // Entry already in the DB
        }
        #endregion

        #region ChatRooms Methods

        private bool PurgeAllRoomRecipients(long userID)
        {
            EnsureDBConnected();
            var toBeDeleted = from e in _db.Recipients where e.UserId == userID select e;
            // The rows are materialised first, so the query is not being enumerated while objects
            // are deleted from the context.
            foreach (var entity in toBeDeleted.ToList())
            {
                _db.DeleteObject(entity);
            }
            int ret = SaveChanges();
            return (ret > 0);
        }

        private bool PurgeAllRoomMessages(long userID)
        {
            EnsureDBConnected();
            var toBeDeleted = from e in _db.Messages where e.UserId == userID select e;
            foreach (var entity in toBeDeleted.ToList())
            {
                _db.DeleteObject(entity);
            }
            int ret = SaveChanges();
            return (ret > 0);
        }

        private bool PurgeAllChatRooms(long userID)
        {
            EnsureDBConnected();
            PurgeAllRoomRecipients(userID);
            // Messages and rooms are purged whether or not recipient rows were found, since a
            // user may have rooms and messages without recipients.
            PurgeAllRoomMessages(userID);
            var toBeDeleted = from e in _db.ChatRooms where e.UserId == userID select e;
            foreach (var entity in toBeDeleted.ToList())
            {
                _db.DeleteObject(entity);
            }
            
            // Reports false when there are no rooms, even if recipients and messages were
            // deleted earlier.
            int ret = SaveChanges();
            return (ret > 0);
        }

        #endregion

        #region MissedCalls Methods

        private IQueryable<MissedCall> GetMissedCallsQueryable(string osUser, bool onlyNotShown)
        {
            return from e in _db.MissedCalls
                        join u in _db.ChatUsers
                            on new { e.UserId, e.CTIUserID } equals new { UserId = u.Id, CTIUserID = u.CTIUserID }
                        where u.SOUser == osUser && (!onlyNotShown || !e.IsShown)
                        orderby e.CallDate descending
                        select e;
        }

        /// <summary>
        /// A maxResults of 0 or less returns every matching row with no paging.
        /// </summary>
        private List<MissedCall> GetMissedCallsEntries(string osUser, bool onlyNotShown, int maxResults = 0, int page = 0)
        {
            EnsureDBConnected();

            var missedCalls = GetMissedCallsQueryable(osUser, onlyNotShown);
            if (maxResults > 0)
            {
                // Paging
                if (page <= 0)
                {
                    missedCalls = missedCalls.Take(maxResults);
                }
                else
                {
                    // Page is 1-based here. Example: maxResults 20, page 3 skips 40 rows and
                    // returns rows 41 to 60. Page 1 and any page of 0 or less both return the
                    // first 20.
                    missedCalls = missedCalls.Skip((page - 1)*maxResults).Take(maxResults);
                }
            }
            return missedCalls.ToList();
        }
        #endregion
    }
}
