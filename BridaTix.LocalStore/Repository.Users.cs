using System;
using System.Linq;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore.Models;

namespace BridaTix.LocalStore
{
    public partial class Repository : IDisposable
    {
        #region CONTACTS

        #region SET
        /// <summary>
        /// Update the Image Hash associated to the Contact (ex: A image has been specified in the local Address Book)
        /// </summary>
        /// <param name="osUser">Identify the current User</param>
        /// <param name="contactCTI">Identify the Contact</param>
        /// <param name="imageHash">The Image Hash to update</param>
        public void UpdateContactImage(string osUser, string contactCTI, string imageHash)
        {
            EnsureDBConnected();

            var contacts = from c in _db.Contacts
                           join u in _db.ChatUsers
                               on new { c.UserId, c.CTIUserID } equals new { UserId = u.Id, u.CTIUserID }
                           where (u.SOUser == osUser && c.CTI == contactCTI)
                           select c;
            foreach (Contact c in contacts.ToList())
            {
                c.ImageHash = imageHash;
            }
            _db.SaveChanges();
        }
        #endregion SET

        #region GET
        /// <summary>
        /// Check whether the specified Image Hash differ from the Image Hash stored locally for this Contact.
        /// ONLY to use to know if the  download of the Image is neccessary.
        /// </summary>
        /// <param name="osUser">Identify the current User</param>
        /// <param name="contactCTI">Identify the Contact</param>
        /// <param name="imageHash">The Image Hash to compare</param>
        /// <returns>True if local Image Hash is different from the one specified</returns>
        public Boolean IsContactImageChanged(string osUser, string contactCTI, string imageHash)
        {
            EnsureDBConnected();

            var contacts = from c in _db.Contacts
                           join u in _db.ChatUsers
                               on new { c.UserId, c.CTIUserID } equals new { UserId = u.Id, u.CTIUserID }
                           where (u.SOUser == osUser && c.CTI == contactCTI && c.ImageHash != imageHash)
                           select c;
            try
            {
                return contacts.Any();
            }
            catch
            {
                return false;
            }
        }
        #endregion GET

        #endregion CONTACTS

        #region USER

        /// <summary>
        /// Reset the stored password for the specified User to ensure password will no be auto params.
        /// Usually called when a Login try failed (wrong password), so the password seems to be invalid.
        /// </summary>
        /// <param name="osUser">The user to reset the stored password on</param>
        public void ClearStoredPassword(string osUser)
        {
            EnsureDBConnected();

            ChatUser user = (ChatUser)GetUserFromOSUser(osUser);

            if (user != null)
            {
                user.Pwd = "";
                SaveChanges();
            }
        }

        #region DB2C# ACCESS

        /// <summary>
        /// Update the specified User informations within local database
        /// </summary>
        /// <param name="osUser">User to be updated</param>
        /// <param name="imageHash">Profile imageHash to be stored inthe User informations</param>
        public void UpdateUser(string osUser, string imageHash)
        {
            EnsureDBConnected();

            var users = from u in _db.ChatUsers
                        where (u.SOUser == osUser)
                        select u;
        }

        /// <summary>
        /// Store the specified User information within local database
        /// </summary>
        /// <param name="osUser">Tje User OS ID</param>
        /// <param name="ctiUserID">The User CTI ID</param>
        /// <param name="pwd">The CTI password</param>
        /// <param name="rememberMe">True si the password might be stored localy, False otherwise</param>
        /// <returns>The stored User, null if an error happened</returns>
        public ChatUser InsertUser(string osUser, string ctiUserID, string pwd, Boolean rememberMe)
        {
            Boolean isFirstLogon = false;

            EnsureDBConnected();

            ChatUser user = (ChatUser)GetUserFromOSUser(osUser);
            if (user == null)
            {
                // First time this user tries to log
                user = new ChatUser();
                user.CTIUserID = "";
                user.LastLogged = DateTime.Now;
                user.SOUser = osUser;
                user.ImageHash = "";
                user.FirstName = "";
                user.LastName = "";
                user.FullName = "";
                user.FollowMe = "";
                string fullName = osUser;
                if (fullName.Contains(@"\"))
                {
                    fullName = fullName.Substring(fullName.IndexOf(@"\") + 1);
                }
                user.FullName = fullName;
                _db.AddToChatUsers(user);
            }
            if (user.CTIUserID != ctiUserID)
            {
                // A new User logged in
                user.PbxID = "";
                user.ExtNum = "";
                user.ClientToken = "";
                isFirstLogon = true;
            }

            user.RememberMe = rememberMe;
            user.CTIUserID = ctiUserID;
            user.Pwd = rememberMe ? pwd : "";
            user.LastLogged = DateTime.Now;

            Int32 ret = SaveChanges();
            if (ret > 0)
            {
                if (isFirstLogon)
                {
                    CleanDatabase(user.Id);
                }
                return user;
            }
            return null;
        }

        /// <summary>
        /// Retreive the XC User informations from the specified OSUser.
        /// </summary>
        /// <param name="osUser">Identify the user, used to retreive if the user is known</param>
        /// <returns>The informations about the XC user</returns>
        public IBridaTixUser GetUserFromOSUser(string osUser)
        {
            EnsureDBConnected();

            var users = from u in _db.ChatUsers
                        where (u.SOUser == osUser)
                        select u;
            ChatUser user = users.FirstOrDefault();
            if (user != null)
            {
                return user;
            }
            return null;
        }



        private ChatUser GetChatUserFromCTI(String ownerCTI)
        {
            try
            {
                EnsureDBConnected();

                var users = from u in _db.ChatUsers
                            where (u.CTIUserID == ownerCTI)
                            select u;
                return users.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves direction and/or extnum
        /// </summary>
        /// <param name="osUser">Identify the User</param>
        /// <param name="pbxID">Set to null to avoid direction change, set to empty string or a value to switch to callthrough</param>
        /// <param name="extNum">Set to null to avoid extension change, set to empty string or a value to switch to direct call</param>
        /// <returns>True is record was saved successfully</returns>
        public Boolean SaveSelectedExtension(string osUser, string pbxID, string extNum)
        {
            EnsureDBConnected();

            ChatUser user = (ChatUser)GetUserFromOSUser(osUser);
            if (user != null)
            {
                if (pbxID != null)
                    user.PbxID = pbxID;
                if (extNum != null)
                    user.ExtNum = extNum;
            }

            Int32 ret = SaveChanges();
            return (ret > 0);
        }
        #endregion DB2C# ACCESS
        #endregion USER
    }
}
