using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;

namespace BridaTix.Common.ViewModels
{
    public class UserViewModel : TreeItemViewModel, IBridaTixUser
    {
        /// <summary>
        /// Reads as Unavailable until a merged phone status is assigned to PhoneStatus.
        /// </summary>
        private UserPhoneStatusFinal _phoneStatus = UserPhoneStatusFinal.Unavailable;
        private string _extNum = "";
        private string _phoneNumber = "";
        /// <summary>
        /// Raw status per line key; GetFinalStatus reads key "0" as the internal line and "1" as
        /// the external one.
        /// </summary>
        private Dictionary<string, UserPhoneStatus> _phoneStatuses = new Dictionary<string, UserPhoneStatus>();

        private UserChatStatus _chatStatus;
        private InvitationStatus _invitationStatus;
        private int _unReadMessages = 0;
        /// <summary>
        /// Initial value only; the LastMessageTime setter raises no change notice.
        /// </summary>
        private string _lastMessageTime = "2000010100";
        private string _imageHash;
        private bool _isFavourite;
        /// <summary>
        /// Starts true so that ChatStatus reports the stored status until ServerOnline is set to
        /// false.
        /// </summary>
        private bool _serverOnline = true;

        public string FollowmeNumber { get; set; }
        public bool IsFollowmeActive { get; set; }

        public UserViewModel()
            : base(false)
        {
        }

        // Build a User from another user
        public UserViewModel(IBridaTixUser userInfo)
            : this()
        {
            // Copies identity, image and chat status only; PhoneNumber, InvitationStatus,
            // favourite and unread state keep their defaults.
            CTIUserID = userInfo.CTIUserID;
            PbxID = userInfo.PbxID;
            ExtNum = userInfo.ExtNum;
            FullName = userInfo.FullName;
            FirstName = userInfo.FirstName;
            LastName = userInfo.LastName;
            ImageHash = userInfo.ImageHash;
            ChatStatus = userInfo.ChatStatus;
        }

        // Build a User from Json
        public UserViewModel(JSONContact userInfo)
            : this()
        {
            CTIUserID = userInfo.ContactCTI;
            PbxID = userInfo.PbxID;
            ExtNum = userInfo.ExtensionNumber;
            FullName = userInfo.FullName;
            FirstName = userInfo.FirstName;
            // The last name is stored upper-cased, and a null LastName throws here.
            LastName = userInfo.LastName.ToUpper();

            // A null phone number becomes an empty string, so IsCallable always tests a string.
            PhoneNumber = string.IsNullOrEmpty(userInfo.PhoneNumber) ? "" : userInfo.PhoneNumber;
            ImageHash = userInfo.ImageHash;
            // Enum.Parse throws if OnlineStatus is null or names no UserChatStatus member.
            ChatStatus = (UserChatStatus)Enum.Parse(typeof(UserChatStatus), userInfo.OnlineStatus);
            // IsPBX reads the field before this constructor sets it, so it tests the enum's
            // default value. Status is parsed into InvitationStatus only when that default is not
            // PBXUser.
            if (!IsPBX)
                InvitationStatus = (InvitationStatus)Enum.Parse(typeof(InvitationStatus), userInfo.Status);
        }

        // User UniqueID in *IM
        public string CTIUserID { get; set; }

        // Not to be used, is used only to save the value 
        // once retrieved in the Contact List message
        // since this message came after the Login request
        // message where this value should be in.
        // ClientToken should not be saved locally!
        public string ClientToken { get; set; }

        // Department UniqueID in *IM
        public string PbxID { get; set; }

        public bool IsManagedExtension { get; set; }

        public string ImageHash
        {
            get { return _imageHash; }
            set
            {
                _imageHash = value;
                NotifyPropertyChanged("ImageHash");
                // CustomIconFullPath is notified here too, although it is built from CTIUserID
                // rather than ImageHash.
                NotifyPropertyChanged("UserIconFullPath");
                NotifyPropertyChanged("CustomIconFullPath");
            }
        }

        /// <summary>
        /// The negation of IsManagedExtension; neither property raises change notices.
        /// </summary>
        public bool IsOtherUser
        {
            get { return !IsManagedExtension; }
        }

        public string PrivateRoomID { get; set; }

        public UserPhoneStatusFinal PhoneStatus
        {
            get { return _phoneStatus; }
            set
            {
                _phoneStatus = value;
                NotifyPropertyChanged("PhoneStatus");
                NotifyPropertyChanged("SecondaryStatusDescription");
            }
        }

        public UserChatStatus ChatStatus
        {
            // While the server is offline, every reader sees Connecting, whatever value was last
            // stored.
            get { return _serverOnline ? _chatStatus : UserChatStatus.Connecting; }
            set
            {
                // The value is stored even while offline and shows again once ServerOnline is set
                // back to true.
                _chatStatus = value;
                NotifyPropertyChanged("ChatStatus");
                NotifyPropertyChanged("StatusDescription");
            }
        }

        public InvitationStatus InvitationStatus
        {
            get { return _invitationStatus; }
            set
            {
                // Every property named below derives from the invitation status, so each is
                // re-announced on change; OverlayIconFullPath is not among them.
                _invitationStatus = value;
                NotifyPropertyChanged("InvitationStatus");
                NotifyPropertyChanged("SecondaryStatusDescription");
                NotifyPropertyChanged("IsPBX");
                NotifyPropertyChanged("IsContact");
                NotifyPropertyChanged("IsInvitationWaiting");
                NotifyPropertyChanged("IsInvitationPending");
                NotifyPropertyChanged("IsContactDeletable");
                NotifyPropertyChanged("IsChattable");
                NotifyPropertyChanged("IsCallable");
                NotifyPropertyChanged("ShowPendingOverlay");
                NotifyPropertyChanged("ShowWaitingOverlay");
                NotifyPropertyChanged("UserIconFullPath");
            }
        }

        public string ExtNum
        {
            get { return _extNum; }
            set
            {
                // IsCallable is notified because it tests this field.
                _extNum = value;
                NotifyPropertyChanged("ExtNum");
                NotifyPropertyChanged("IsCallable");
            }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                _phoneNumber = value;
                NotifyPropertyChanged("PhoneNumber");
                NotifyPropertyChanged("IsCallable");
            }
        }

        public bool IsPBX
        {
            // PBX users are told apart by InvitationStatus alone; every other status counts as a
            // contact.
            get { return _invitationStatus == InvitationStatus.PBXUser; }
        }

        public bool IsContact
        {
            get { return !IsPBX; }
        }

        public bool IsContactDeletable
        {
            // Contacts whose invitation is New, Pending or MailPending cannot be deleted.
            get { return IsContact && !IsInvitationPending; }
        }

        public bool IsInvitationWaiting
        {
            get { return _invitationStatus == InvitationStatus.Waiting; }
        }

        public bool IsInvitationPending
        {
            get
            {
                return _invitationStatus == InvitationStatus.New ||
                    _invitationStatus == InvitationStatus.Pending ||
                    _invitationStatus == InvitationStatus.MailPending;
            }
        }

        public bool IsChattable
        {
            // Also needs a non-empty CTIUserID. CTIUserID raises no notice, so only
            // InvitationStatus changes announce this flag.
            get { return (IsPBX || _invitationStatus == InvitationStatus.Confirmed) && !string.IsNullOrEmpty(CTIUserID); }
        }

        public bool IsCallable
        {
            // True when either the extension or the phone number is non-empty; for example, an
            // empty ExtNum with a set PhoneNumber still gives true.
            get { return !string.IsNullOrEmpty(_extNum) || !string.IsNullOrEmpty(PhoneNumber); }
        }

        public bool IsFavourite
        {
            get { return _isFavourite; }
            set
            {
                _isFavourite = value;
                NotifyPropertyChanged("IsFavourite");
                NotifyPropertyChanged("IsAcquaintance");
            }
        }

        public bool IsAcquaintance
        {
            // Always the opposite of IsFavourite and announced by its setter.
            get { return !IsFavourite; }
        }

        public bool ServerOnline
        {
            get { return _serverOnline; }
            set
            {
                // Announces the two properties that read this flag; no notice is raised for
                // ServerOnline itself.
                _serverOnline = value;
                NotifyPropertyChanged("ChatStatus");
                NotifyPropertyChanged("StatusDescription");
            }
        }

        public bool RememberMe { get; set; }

        public int UnReadMessages
        {
            get { return _unReadMessages; }
            set 
            { 
                _unReadMessages = value;
                NotifyPropertyChanged("UnReadMessages");
                NotifyPropertyChanged("HasUnReadMessages");
            }
        }

        public bool HasUnReadMessages
        {
            // True for any positive count; zero or a negative count reads as none.
            get { return UnReadMessages > 0; }
        }

        public string LastMessageTime
        {
            get { return _lastMessageTime; }
            set
            {
                _lastMessageTime = value;
            }
        }

        [JsonIgnore]
        public string UserIconFullPath
        {
            get
            {
                // The generic picture is used when there is no image hash, or while the invitation
                // is New, Pending, MailPending, Denied or Waiting. In every other case the
                // per-user file is used.
                if(!string.IsNullOrEmpty(ImageHash))
                {
                    switch (InvitationStatus)
                    {
                        case InvitationStatus.New:
                        case InvitationStatus.Pending:
                        case InvitationStatus.MailPending:
                        case InvitationStatus.Denied:
                        case InvitationStatus.Waiting:
                            return "Images\\UsersDefaults\\Generic.png";
                        default:
                            return CustomIconFullPath;
                    }
                }

                return "Images\\UsersDefaults\\Generic.png";
            }
        }

        [JsonIgnore]
        public string CustomIconFullPath
        {
            get
            {
                // The path is built from CTIUserID, not ImageHash: a CTIUserID of "abc" gives
                // Images\Users\abc.png.
                return string.Format("Images\\Users\\{0}.png", CTIUserID);
            }
        }

        [JsonIgnore]
        public string OverlayIconFullPath
        {
            get
            {
                // New, Pending and MailPending get the pending overlay, Denied and Waiting get the
                // waiting overlay, and all other statuses get the empty overlay.
                switch (InvitationStatus)
                {
                    case InvitationStatus.New:
                    case InvitationStatus.Pending:
                    case InvitationStatus.MailPending:
                        return "../Newicons/Users/PendingOVERLAY.jpg";
                    case InvitationStatus.Denied:
                    case InvitationStatus.Waiting:
                        return "../Newicons/Users/WaitingOVERLAY.jpg";
                    default:
                        return "../Newicons/Users/NoOVERLAY.jpg";
                }
            }
        }

        [JsonIgnore]
        public bool ShowPendingOverlay
        {
            get
            {
                // Same grouping as the pending overlay case of OverlayIconFullPath.
                switch (InvitationStatus)
                {
                    case InvitationStatus.New:
                    case InvitationStatus.Pending:
                    case InvitationStatus.MailPending:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [JsonIgnore]
        public bool ShowWaitingOverlay
        {
            get
            {
                // Same grouping as the waiting overlay case of OverlayIconFullPath.
                switch (InvitationStatus)
                {
                    case InvitationStatus.Denied:
                    case InvitationStatus.Waiting:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [JsonIgnore]
        public string SecondaryStatusDescription
        {
            get
            {
                // PBX users describe their merged phone status and contacts describe their
                // invitation status. Any value without a fixed label falls back to the enum member
                // name.
                if (IsPBX)
                {
                    switch (PhoneStatus)
                    {
                        case UserPhoneStatusFinal.IdleExternal:
                        case UserPhoneStatusFinal.IdleInternal:
                            return "Pronto";
                        case UserPhoneStatusFinal.Busy:
                            return "Occupato";
                        case UserPhoneStatusFinal.Ringing:
                            return "Squillando";
                        case UserPhoneStatusFinal.Unavailable:
                            return "Non Disponibile";
                        default:
                            return PhoneStatus.ToString();
                    }
                }
                else
                {
                    switch (InvitationStatus)
                    {
                        case InvitationStatus.Confirmed:
                            return "Confermato";
                        case InvitationStatus.Denied:
                            return "Rifiutato";
                        case InvitationStatus.Pending:
                            return "Pending";
                        case InvitationStatus.MailPending:
                            return "Mail Pending";
                        case InvitationStatus.New:
                            return "Nuovo";
                        case InvitationStatus.BlackListed:
                            return "Black List";
                        default:
                            return InvitationStatus.ToString();
                    }
                }
            }
        }

        [JsonIgnore]
        public string StatusDescription
        {
            get
            {
                // Reads ChatStatus, so it shows the Connecting label while the server is offline.
                switch (ChatStatus)
                {
                    case UserChatStatus.DoNotDisturb:
                        return "Non Disturbare";
                    case UserChatStatus.Busy:
                        return "Occupato";
                    case UserChatStatus.Connecting:
                        return "In Connessione";
                    default:
                        return ChatStatus.ToString();
                }
            }
        }

        public void UpdatePhoneStatus(string line, UserPhoneStatus phoneStatus)
        {
            // Adds a new line key or overwrites the stored one; PhoneStatus is left unchanged.
            if (_phoneStatuses.ContainsKey(line))
            {
                _phoneStatuses[line] = phoneStatus;
            }
            else
            {
                _phoneStatuses.Add(line, phoneStatus);
            }
        }

        public UserPhoneStatusFinal GetFinalStatus()
        {
            // Key "0" must already have been recorded through UpdatePhoneStatus; otherwise the
            // indexer throws KeyNotFoundException.
            UserPhoneStatus internalPhoneStatus = _phoneStatuses["0"];
            UserPhoneStatusFinal finalStatus = RemapPhoneStatus(internalPhoneStatus, false);

            if (_phoneStatuses.ContainsKey("1"))
            {
                UserPhoneStatus externalPhoneStatus = _phoneStatuses["1"];
                UserPhoneStatusFinal externalStatus = RemapPhoneStatus(externalPhoneStatus, true);

                // The lines are merged in order of checks. Both lines NotFound or Unavailable give
                // Unavailable. An absent internal line with an idle external one gives
                // IdleExternal, for example internal Unavailable with external Idle. An idle
                // internal line with an absent external one stays IdleInternal.
                if ((finalStatus == UserPhoneStatusFinal.NotFound || finalStatus == UserPhoneStatusFinal.Unavailable) &&
                (externalStatus == UserPhoneStatusFinal.NotFound || externalStatus == UserPhoneStatusFinal.Unavailable))
                    finalStatus = UserPhoneStatusFinal.Unavailable;
                else if ((finalStatus == UserPhoneStatusFinal.Unavailable || finalStatus == UserPhoneStatusFinal.NotFound) &&
                        externalStatus == UserPhoneStatusFinal.IdleExternal)
                    finalStatus = UserPhoneStatusFinal.IdleExternal;
                else if (
                        (externalStatus == UserPhoneStatusFinal.Unavailable || externalStatus == UserPhoneStatusFinal.NotFound) &&
                        finalStatus == UserPhoneStatusFinal.IdleInternal)
                    finalStatus = UserPhoneStatusFinal.IdleInternal;
                else
                {
                    // Ringing leaves an internal Busy in place and Busy is checked last, so Busy
                    // overrides Ringing on either line.
                    if ((finalStatus == UserPhoneStatusFinal.Ringing || externalStatus == UserPhoneStatusFinal.Ringing) && finalStatus != UserPhoneStatusFinal.Busy)
                        finalStatus = UserPhoneStatusFinal.Ringing;

                    // Reached when neither line is absent. For example, internal Idle with
                    // external Idle passes both checks and stays IdleInternal, while internal Idle
                    // with external Busy becomes Busy.
                    if (finalStatus == UserPhoneStatusFinal.Busy || externalStatus == UserPhoneStatusFinal.Busy)
                        finalStatus = UserPhoneStatusFinal.Busy;
                }
            }

            return finalStatus;
        }

        private UserPhoneStatusFinal RemapPhoneStatus(UserPhoneStatus baseStatus, bool isExternal)
        {
            // Every case below overwrites this starting value.
            UserPhoneStatusFinal mappedStatus = UserPhoneStatusFinal.Unavailable;

            switch (baseStatus)
            {
                // Idle is the only state that depends on the line, so the merged result can tell
                // which line is free.
                case UserPhoneStatus.Idle:
                    if (isExternal)
                        mappedStatus = UserPhoneStatusFinal.IdleExternal;
                    else
                        mappedStatus = UserPhoneStatusFinal.IdleInternal;
                    break;
                // In use, busy and on hold all count as Busy.
                case UserPhoneStatus.In_Use:
                case UserPhoneStatus.Busy:
                case UserPhoneStatus.On_Hold:
                    mappedStatus = UserPhoneStatusFinal.Busy;
                    break;
                case UserPhoneStatus.Unavailable:
                    mappedStatus = UserPhoneStatusFinal.Unavailable;
                    break;
                case UserPhoneStatus.Ringing:
                    mappedStatus = UserPhoneStatusFinal.Ringing;
                    break;
                case UserPhoneStatus.NotFound:
                    mappedStatus = UserPhoneStatusFinal.NotFound;
                    break;
                // Any other raw value is treated as NotFound.
                default:
                    mappedStatus = UserPhoneStatusFinal.NotFound;
                    break;
            }

            return mappedStatus;
        }

        public void ForceReloadImage()
        {
            // Raises the icon path notices without changing any value, so bindings re-read the
            // paths.
            NotifyPropertyChanged("UserIconFullPath");
            NotifyPropertyChanged("CustomIconFullPath");
        }
    }
}
