/*
 * Defines two entity types for the local store, the chat user and the chat room, which the
 * BridaTixContainer context tracks in its ChatUsers and ChatRooms sets. Each mapped property
 * setter reports the change, validates the value for nullability and stores it, so the context can
 * track edits. Both types also carry runtime-only properties with no mapping attribute, which are
 * not stored and are not part of the data contract. Relationships are reached through the
 * RelationshipManager by association and role name; ChatUser.AddressBooks and AddressBook.Owner
 * are the two ends of one association.
 */
namespace BridaTix.LocalStore.Models
{
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.IO.IsolatedStorage;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using BridaTix.Common;
    
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so a user
    /// reached from several address books is written once and the AddressBook-to-ChatUser cycle
    /// ends.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="BridaTix", Name="ChatUser")]
    public class ChatUser : EntityObject, IBridaTixUser
    {
        /// <summary>
        /// Type, PhoneStatus, ChatStatus, IsPBX and ServerOnline hold live session state only. They
        /// have no mapping or DataMember attribute and raise no change notifications, and they
        /// start at their defaults on every instance loaded from the store.
        /// </summary>
        public UserType Type {get;set;}
        public UserPhoneStatusFinal PhoneStatus { get; set; }
        public UserChatStatus ChatStatus { get; set; }
        public bool IsPBX { get; set; }
        public string UserIconFullPath
        {
            get
            {
                // A non-empty ImageHash selects the per-user icon. A null hash, as on a fresh
                // instance before the setter runs, or an empty one, which the non-nullable setter
                // still accepts, falls back to the generic image.
                return !string.IsNullOrEmpty(ImageHash) ? this.CustomIconFullPath : @"Images\UsersDefaults\Generic.png";
            }
        }
        public string CustomIconFullPath
        {
            get
            {
                // The path depends only on CTIUserID, not on ImageHash: CTIUserID "1042" gives
                // Images\Users\1042.png, and a null CTIUserID is formatted as empty, giving
                // Images\Users\.png. The path is relative, so it resolves against whatever base
                // directory the caller uses.
                return string.Format(@"Images\Users\{0}.png", this.CTIUserID);
            }
        }
        public bool ServerOnline { get; set; }
    
        /// <summary>
        /// Returns a detached user with every non-nullable column set. IsActive, LastLogged,
        /// FullName, ClientToken and ExtNum stay null, and the runtime-only status properties keep
        /// their defaults. Every string argument feeds a setter that rejects null, so any null
        /// string argument throws a ConstraintException.
        /// </summary>
        public static ChatUser CreateChatUser(global::System.Int64 id, global::System.String cTIUserID, global::System.String pwd, global::System.String sOUser, global::System.String pbxID, global::System.String imageHash, global::System.String firstName, global::System.String lastName, global::System.String followMe, global::System.Boolean rememberMe)
        {
            ChatUser chatUser = new ChatUser();
            chatUser.Id = id;
            chatUser.CTIUserID = cTIUserID;
            chatUser.Pwd = pwd;
            chatUser.SOUser = sOUser;
            chatUser.PbxID = pbxID;
            chatUser.ImageHash = imageHash;
            chatUser.FirstName = firstName;
            chatUser.LastName = lastName;
            chatUser.FollowMe = followMe;
            chatUser.RememberMe = rememberMe;
            return chatUser;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The change tracker rejects a key change on an attached entity that is not in the
                // Added state, so assigning the value the key already holds goes through without
                // reporting anything.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
        private global::System.String _CTIUserID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CTIUserID
        {
            get
            {
                return _CTIUserID;
            }
            set
            {
                ReportPropertyChanging("CTIUserID");
                // Unlike Id, the string setters report a change even when the new value equals the
                // old one. Passing false as the second argument makes null throw a
                // ConstraintException.
                _CTIUserID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CTIUserID");
            }
        }
        private global::System.String _Pwd;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Pwd
        {
            get
            {
                return _Pwd;
            }
            set
            {
                ReportPropertyChanging("Pwd");
                _Pwd = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Pwd");
            }
        }
        private global::System.Nullable<global::System.Boolean> _IsActive;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                // For the nullable columns, null is accepted and stored, and it is written to the
                // store as a database null.
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private global::System.Nullable<global::System.DateTime> _LastLogged;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> LastLogged
        {
            get
            {
                return _LastLogged;
            }
            set
            {
                ReportPropertyChanging("LastLogged");
                _LastLogged = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastLogged");
            }
        }
        private global::System.String _SOUser;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SOUser
        {
            get
            {
                return _SOUser;
            }
            set
            {
                ReportPropertyChanging("SOUser");
                _SOUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SOUser");
            }
        }
        private global::System.String _FullName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FullName
        {
            get
            {
                return _FullName;
            }
            set
            {
                ReportPropertyChanging("FullName");
                // Passing true allows null here. Nothing in this type derives FullName from
                // FirstName and LastName, so the three values are stored and updated
                // independently.
                _FullName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FullName");
            }
        }
        private global::System.String _PbxID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String PbxID
        {
            get
            {
                return _PbxID;
            }
            set
            {
                ReportPropertyChanging("PbxID");
                _PbxID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PbxID");
            }
        }
        private global::System.String _ClientToken;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ClientToken
        {
            get
            {
                return _ClientToken;
            }
            set
            {
                ReportPropertyChanging("ClientToken");
                _ClientToken = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ClientToken");
            }
        }
        private global::System.String _ExtNum;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ExtNum
        {
            get
            {
                return _ExtNum;
            }
            set
            {
                ReportPropertyChanging("ExtNum");
                _ExtNum = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ExtNum");
            }
        }
        private global::System.String _ImageHash;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ImageHash
        {
            get
            {
                return _ImageHash;
            }
            set
            {
                ReportPropertyChanging("ImageHash");
                // This column is non-nullable, so the setter throws on null but accepts an empty
                // string, which UserIconFullPath treats as having no custom image.
                _ImageHash = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ImageHash");
            }
        }
        private global::System.String _FirstName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                ReportPropertyChanging("FirstName");
                _FirstName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FirstName");
            }
        }
        private global::System.String _LastName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LastName");
            }
        }
        private global::System.String _FollowMe;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String FollowMe
        {
            get
            {
                return _FollowMe;
            }
            set
            {
                ReportPropertyChanging("FollowMe");
                _FollowMe = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FollowMe");
            }
        }
        private global::System.Boolean _RememberMe;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean RememberMe
        {
            get
            {
                return _RememberMe;
            }
            set
            {
                ReportPropertyChanging("RememberMe");
                // Value-type columns use the overload without a nullability flag, since a bool
                // cannot be null.
                _RememberMe = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RememberMe");
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_Contacts_0", "IM_Contacts")]
        public EntityCollection<Contact> Contacts
        {
            get
            {
                // Returns the live collection for the IM_Contacts role of FK_IM_Contacts_0. Adding
                // or removing items changes the relationship that the context saves. With lazy
                // loading on, enumerating an attached user's collection loads its contacts first.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Contact>("BridaTix.FK_IM_Contacts_0", "IM_Contacts");
            }
            set
            {
                // A null assignment is ignored and the existing collection is kept; a non-null one
                // is installed as this user's end of the association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Contact>("BridaTix.FK_IM_Contacts_0", "IM_Contacts", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_AddressBooks_0", "IM_AddressBooks")]
        public EntityCollection<AddressBook> AddressBooks
        {
            get
            {
                // This is the same association as AddressBook.Owner, seen from the other end.
                // Adding an address book here sets its Owner, and setting Owner adds the book
                // here.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AddressBook>("BridaTix.FK_IM_AddressBooks_0", "IM_AddressBooks");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AddressBook>("BridaTix.FK_IM_AddressBooks_0", "IM_AddressBooks", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_Preferences_0", "IM_Preferences")]
        public EntityCollection<LocalPreference> LocalPreferences
        {
            get
            {
                // The role name IM_Preferences differs from the property name LocalPreferences;
                // both strings must match the model's association for the lookup to succeed.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LocalPreference>("BridaTix.FK_IM_Preferences_0", "IM_Preferences");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LocalPreference>("BridaTix.FK_IM_Preferences_0", "IM_Preferences", value);
                }
            }
        }
    }
    
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="BridaTix", Name="ChatRoom")]
    public class ChatRoom : EntityObject, IChatRoom
    {
        #region IChatRoom Members
        /// <summary>
        /// OldestMessageTime and UnReadMessages are runtime-only state: they are unmapped, outside
        /// the data contract and raise no change notifications. Editing them never marks the room
        /// modified, and each room read from the store starts with null and 0.
        /// </summary>
        public string OldestMessageTime { get; set; }
        public int _unReadMessages;
        public int UnReadMessages
        {
            get { return _unReadMessages; }
            set { _unReadMessages = value; }
        }

        #endregion
    
        /// <summary>
        /// Returns a detached room with StarterSessionID left null. Id, topic, roomType and
        /// roomDate are non-nullable strings, so a null for any of them throws a
        /// ConstraintException.
        /// </summary>
        public static ChatRoom CreateChatRoom(global::System.String id, global::System.String topic, global::System.String roomType, global::System.String roomDate, global::System.Int64 userId)
        {
            ChatRoom chatRoom = new ChatRoom();
            chatRoom.Id = id;
            chatRoom.Topic = topic;
            chatRoom.RoomType = roomType;
            chatRoom.RoomDate = roomDate;
            chatRoom.UserId = userId;
            return chatRoom;
        }
        /// <summary>
        /// Id and UserId together form the entity key, so the same room Id may appear once per
        /// user: room "r1" for user 5 and room "r1" for user 7 are two separate entities.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // String != compares by value, so assigning an equal string skips notification.
                // This matters because the key cannot change on a tracked room that is not newly
                // added.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.String _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Topic
        {
            get
            {
                return _Topic;
            }
            set
            {
                ReportPropertyChanging("Topic");
                // Topic and RoomType are required: their setters throw on null and accept any
                // other string, including an empty one.
                _Topic = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Topic");
            }
        }
        private global::System.String _Topic;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String RoomType
        {
            get
            {
                return _RoomType;
            }
            set
            {
                ReportPropertyChanging("RoomType");
                _RoomType = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("RoomType");
            }
        }
        private global::System.String _RoomType;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StarterSessionID
        {
            get
            {
                return _StarterSessionID;
            }
            set
            {
                ReportPropertyChanging("StarterSessionID");
                // StarterSessionID is the only nullable column on the room.
                _StarterSessionID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StarterSessionID");
            }
        }
        private global::System.String _StarterSessionID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String RoomDate
        {
            get
            {
                return _RoomDate;
            }
            set
            {
                ReportPropertyChanging("RoomDate");
                // RoomDate is stored as text, not as a date, so any ordering or comparison on it
                // follows string rules unless the caller parses it.
                _RoomDate = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("RoomDate");
            }
        }
        private global::System.String _RoomDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                // Part of the key like Id, and guarded the same way for the same reason.
                if (_UserId != value)
                {
                    ReportPropertyChanging("UserId");
                    _UserId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserId");
                }
            }
        }
        private global::System.Int64 _UserId;

        [SoapIgnore()]
        [DataMemberAttribute()]
        [XmlIgnore]
        [EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_Messages_01", "Message")]
        public EntityCollection<Message> IM_Messages
        {
            get
            {
                // Live collection of the messages on the Message role of FK_IM_Messages_01; lazy
                // loading fills it on first access while the room is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Message>("BridaTix.FK_IM_Messages_01", "Message");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Message>("BridaTix.FK_IM_Messages_01", "Message", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_Recipients_01", "Recipient")]
        public EntityCollection<Recipient> IM_Recipients
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Recipient>("BridaTix.FK_IM_Recipients_01", "Recipient");
            }
            set
            {
                // As with IM_Messages, a null assignment is ignored and a non-null one becomes
                // this room's end of FK_IM_Recipients_01.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Recipient>("BridaTix.FK_IM_Recipients_01", "Recipient", value);
                }
            }
        }
    }
}
