/*
 * Keeps the contact list and a separate list of blacklisted non-contacts up to date from socket
 * messages, and passes the windows' contact, extension and preferred-number choices to the
 * connection. RegisterContactHandlers binds one handler per RequestType with On. The contact list
 * reply rebuilds _contacts, asks for pictures, and closes the loader's contacts section. Status,
 * image and blacklist messages then find their contact by CTI ID through FindContact, so they only
 * take effect after that list has arrived. The handlers share _session.ConnectedUser, the local
 * _store, _preferences and the loader's _pendingSection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridaTix.Client;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Contacts with presence and phone status, invitations, blacklist, extension and preferred
    /// numbers.
    /// </summary>
    public partial class CoreManager
    {
        /// <summary>
        /// Filled only by the Contacts_list handler, which clears it first; every lookup by CTI ID
        /// goes through FindContact on this list.
        /// </summary>
        private readonly MTObservableCollection<UserViewModel> _contacts = new MTObservableCollection<UserViewModel>();
        /// <summary>
        /// Only holds users who are not in _contacts; a contact that is blacklisted keeps its place
        /// in _contacts and only changes its InvitationStatus.
        /// </summary>
        private readonly MTObservableCollection<UserViewModel> _blackListed = new MTObservableCollection<UserViewModel>();

        public MTObservableCollection<UserViewModel> Contacts { get { return _contacts; } }

        /// <summary>Users blacklisted in this session that are not in the contact list.</summary>
        public MTObservableCollection<UserViewModel> BlackListed { get { return _blackListed; } }

        public event InvitationReceivedHandler InvitationReceived;
        public event EventHandler<ExtensionSelectionEventArgs> ExtensionSelectionRequested;

        /// <summary>
        /// The numbers the user can choose a preferred fax number or managed number from; raised
        /// by the part that reads them from the web API (GetFaxNumbersList, GetNumbersList).
        /// </summary>
        public event EventHandler<FaxNumbersListEventArgs> FaxNumbersListed;
        public event EventHandler<ManagedNumbersListEventArgs> ManagedNumbersListed;

        /// <summary>The connected user's phone started (true) or stopped (false) ringing.</summary>
        public event EventHandler<bool> IncomingCall;

        /// <summary>
        /// Handlers take the received message as m and cast it to the response type of their
        /// RequestType.
        /// </summary>
        private void RegisterContactHandlers()
        {
            On(RequestType.Auth_reply, m =>
            {
                JSONCredentials credentials = ((JSONLoginResponse)m).Body;
                // A login reply without an extension number leaves the connected user's PBX and
                // extension as they were.
                if (credentials != null && _session.ConnectedUser != null && !string.IsNullOrEmpty(credentials.ExtNum))
                {
                    _session.ConnectedUser.PbxID = credentials.PBX;
                    _session.ConnectedUser.ExtNum = credentials.ExtNum;
                }
            });
            On(RequestType.Contacts_list, m =>
            {
                // The list is cleared first because invitation replies ask for the whole list
                // again, and adding without clearing would duplicate every contact.
                _contacts.Clear();
                foreach (JSONContact contact in ((JSONContactsListResponse)m).Body ?? new List<JSONContact>())
                {
                    var user = new UserViewModel(contact);
                    _contacts.Add(user);
                    RequestContactImage(user);
                }
                // Monitoring is started only while the loader awaits the contacts section, so
                // reloads caused by invitations do not start it again. This test must run before
                // SectionLoaded, which clears _pendingSection.
                if (_pendingSection == DataLoader.CONTACTS_KEY)
                    _connection.SendStartMonitoringRequest();
                SectionLoaded(DataLoader.CONTACTS_KEY);
            });
            On(RequestType.Contact_image_update, m =>
            {
                JSONContactImage image = ((JSONContactImageUpdatedNotificationResponse)m).Body;
                // Pictures for unknown CTI IDs or with no data are ignored.
                UserViewModel contact = FindContact(image.ContactCTI);
                if (contact == null || string.IsNullOrEmpty(image.ImageData))
                    return;
                // The file is written before the hash is stored, so a stored hash matches a
                // picture already on disk.
                FileUtility.SaveBase64Image(AppFolder, contact.CustomIconFullPath, image.ImageData);
                _store.UpdateContactImage(OSUser, contact.CTIUserID, image.ImageHash);
                contact.ImageHash = image.ImageHash;
                contact.ForceReloadImage();
            });
            On(RequestType.Contact_online_status_update, m =>
            {
                JSONChatStatus status = ((JSONChatStatusChangedResponse)m).Body;
                UserViewModel contact = FindContact(status.ContactCTI);
                if (contact != null)
                    contact.ChatStatus = (UserChatStatus)Enum.Parse(typeof(UserChatStatus), status.OnlineStatus);
            });
            On(RequestType.Vpbx_monitor_started, m =>
            {
                // The start reply carries the status of every monitored line, and each one is
                // applied like a single update.
                foreach (JSONVPbxUpdate update in ((JSONVPbxMonitorStartedResponse)m).Body ?? new List<JSONVPbxUpdate>())
                    UpdatePhoneStatus(update);
            });
            On(RequestType.Vpbx_monitor_update, m => UpdatePhoneStatus(((JSONVPbxMonitorUpdateResponse)m).Body));
            On(RequestType.Invite_submit, m =>
            {
                JSONInvitation invitation = ((JSONInvitationSubmitResponse)m).Body;
                // Both users are temporary view models for the event and are not added to any
                // list.
                var owner = new UserViewModel() { CTIUserID = invitation.OwnerCTI, FullName = invitation.OwnerLabel, FirstName = invitation.OwnerFirstName, LastName = invitation.OwnerLastName };
                var contact = new UserViewModel() { CTIUserID = invitation.ContactCTI, FullName = invitation.ContactLabel, FirstName = invitation.ContactFirstName, LastName = invitation.ContactLastName };
                if (InvitationReceived != null)
                    InvitationReceived(new InvitationEventArgs(owner, contact));
            });
            // After an answer to an invitation or a change of its status, the whole list is
            // reloaded through the Contacts_list handler.
            On(RequestType.Invite_reply, m => _connection.SendContactListRequest());
            On(RequestType.Invite_status, m => _connection.SendContactListRequest());
            On(RequestType.Contact_blacklisted, m => OnBlacklistChanged(((JSONContactBlacklistedResponse)m).Body, true));
            On(RequestType.Contact_unblacklisted, m => OnBlacklistChanged(((JSONContactUnblacklistedResponse)m).Body, false));
            On(RequestType.Vpbx_ext_list, m =>
            {
                List<JSONExtension> extensions = ((JSONAvailableExtensionsResponse)m).Body ?? new List<JSONExtension>();
                _preferences.AvailableExtensions.Clear();
                foreach (JSONExtension extension in extensions)
                    _preferences.AvailableExtensions.Add(extension);
                // The user chooses when it has several extensions and none was chosen on this machine.
                IBridaTixUser stored = _store.GetUserFromOSUser(OSUser);
                // For example, with two extensions and no stored ExtNum for this OS user, the
                // window is asked to choose; with one extension it is not asked at all.
                if (extensions.Count > 1 && (stored == null || string.IsNullOrEmpty(stored.ExtNum)) && ExtensionSelectionRequested != null)
                    ExtensionSelectionRequested(this, new ExtensionSelectionEventArgs() { AvailableExtensions = extensions });
                // The PBX section is closed at once, without waiting for the user's choice.
                SectionLoaded(DataLoader.PBX_KEY);
            });
            On(RequestType.Vpbx_ext_selected, m =>
            {
                JSONExtension extension = ((JSONExtensionSelectedResponse)m).Body;
                // The choice is saved for this OS user, so the next load finds a stored ExtNum and
                // does not ask again.
                _store.SaveSelectedExtension(OSUser, extension.PbxID, extension.ExtNum);
                if (_session.ConnectedUser != null)
                {
                    _session.ConnectedUser.PbxID = extension.PbxID;
                    _session.ConnectedUser.ExtNum = extension.ExtNum;
                }
            });
        }

        /// <summary>
        /// Linear search; returns null when no contact has this CTI ID.
        /// </summary>
        private UserViewModel FindContact(string cti)
        {
            return _contacts.FirstOrDefault(c => c.CTIUserID == cti);
        }

        /// <summary>
        /// Asks for the contact's picture when its hash differs from the stored one or its file is
        /// missing; the contact is stored so that its hash can be compared next time.
        /// </summary>
        private void RequestContactImage(UserViewModel contact)
        {
            // Contacts without a hash are neither asked for a picture nor stored.
            if (string.IsNullOrEmpty(contact.ImageHash))
                return;
            if (!File.Exists(FileUtility.GetUrlFromRelativePath(AppFolder, contact.CustomIconFullPath))
                || _store.IsContactImageChanged(OSUser, contact.CTIUserID, contact.ImageHash))
                _connection.SendContactImageRequest(contact.CTIUserID);
            _store.StoreContact(OSUser, contact);
        }

        private void UpdatePhoneStatus(JSONVPbxUpdate update)
        {
            // Status must be the name of a UserPhoneStatus member.
            var status = (UserPhoneStatus)Enum.Parse(typeof(UserPhoneStatus), update.Status);
            // The connected user's own updates raise IncomingCall even though that user is not in
            // _contacts; Ringing gives true, and any other status gives false.
            if (update.ContactCTI == _session.UserLogged && IncomingCall != null)
                IncomingCall(this, status == UserPhoneStatus.Ringing);
            UserViewModel contact = FindContact(update.ContactCTI);
            if (contact == null)
                return;
            // An update without a line is recorded under line "0". The status shown is then worked
            // out again from all of the contact's lines.
            contact.UpdatePhoneStatus(string.IsNullOrEmpty(update.Line) ? "0" : update.Line, status);
            contact.PhoneStatus = contact.GetFinalStatus();
        }

        /// <summary>
        /// Works out the status from the message, or from the direction when the message has none.
        /// A known contact only gets its status changed. An unknown user is added to _blackListed
        /// when blacklisted and not listed yet, and is taken off _blackListed when unblacklisted.
        /// </summary>
        private void OnBlacklistChanged(JSONInvitation invitation, bool blacklisted)
        {
            UserViewModel contact = FindContact(invitation.ContactCTI);
            UserViewModel listed = _blackListed.FirstOrDefault(u => u.CTIUserID == invitation.ContactCTI);
            InvitationStatus status = string.IsNullOrEmpty(invitation.InvitationStatus)
                ? (blacklisted ? InvitationStatus.BlackListed : InvitationStatus.Confirmed)
                : (InvitationStatus)Enum.Parse(typeof(InvitationStatus), invitation.InvitationStatus);
            if (contact != null)
                contact.InvitationStatus = status;
            else if (blacklisted && listed == null)
                _blackListed.Add(new UserViewModel() { CTIUserID = invitation.ContactCTI, FullName = invitation.ContactLabel, FirstName = invitation.ContactFirstName, LastName = invitation.ContactLastName, InvitationStatus = status });
            if (!blacklisted && listed != null)
                _blackListed.Remove(listed);
        }

        #region Members the windows call

        public void SendExtensionSelectionRequest(string pbxID, string extNum, bool forAllClients)
        {
            _connection.SendExtensionSelectionRequest(pbxID, extNum, forAllClients);
        }

        public void SendContactInvitationAgreement(string contactCTI, InvitationStatus status)
        {
            // Needs _session.ConnectedUser to be set, since its CTI ID is sent as the owner of the
            // invitation.
            _connection.SendContactInvitationAgreement(_session.ConnectedUser.CTIUserID, contactCTI, status);
        }

        public void SendContactBlacklistRequest(string contactCTI)
        {
            _connection.SendContactBlacklistRequest(_session.ConnectedUser.CTIUserID, contactCTI);
        }

        public void SendContactUnblackListRequest(string contactCTI)
        {
            _connection.SendContactUnblacklistRequest(_session.ConnectedUser.CTIUserID, contactCTI);
        }

        /// <summary>
        /// Setting the value changes it locally at once and saves it on the server with
        /// SavePreference.
        /// </summary>
        public string PreferredFaxNumber
        {
            get { return _preferences.PreferredFaxNumber; }
            set
            {
                _preferences.PreferredFaxNumber = value;
                SavePreference(PreferencesViewModel.PREFERRED_FAX_NUMBER_KEY, value);
            }
        }

        public string PreferredManagedNumber
        {
            get { return _preferences.PreferredManagedNumber; }
            set
            {
                _preferences.PreferredManagedNumber = value;
                SavePreference(PreferencesViewModel.PREFERRED_MANAGED_NUMBER_KEY, value);
            }
        }

        /// <summary>Saves a single-value preference on the server, as a client or CTI preference by its type.</summary>
        private void SavePreference(string key, string value)
        {
            // The server preference's Type comes from the preferences reply, and "cti" keys are
            // saved as CTI preferences.
            if (_preferences.GetServerPreference(key).Type == "cti")
                _connection.SendPreferenceCTISaveRequest(key, value);
            else
                _connection.SendPreferenceClientSaveRequest(key, value);
        }

        #endregion
    }
}
