/*
 * Entity Framework entity classes for the local store's tables, plus the assembly-level metadata
 * the framework reads to map them and wire their relationships. Each class keeps one private
 * backing field per column behind a property. Each property's setter tells the change tracker
 * before and after the write, so an ObjectContext can work out what to update. String setters go
 * through StructuralObject.SetValidValue, which rejects null for columns declared non-nullable.
 * Contact and LocalPreference reach their owning ChatUser through the RelationshipManager by
 * relationship name, so those strings must match the EdmRelationship declarations exactly.
 */
using System;
using System.ComponentModel;
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BridaTix.LocalStore.Models;

// The model's relationships: each dependent's foreign key columns are also mapped properties.
[assembly: EdmSchema()]
[assembly: EdmRelationship("BridaTix", "FK_IM_Messages_01", "ChatRoom", RelationshipMultiplicity.One, typeof(ChatRoom), "Message", RelationshipMultiplicity.Many, typeof(Message), true)]
[assembly: EdmRelationship("BridaTix", "FK_IM_Recipients_01", "ChatRoom", RelationshipMultiplicity.One, typeof(ChatRoom), "Recipient", RelationshipMultiplicity.Many, typeof(Recipient), true)]
[assembly: EdmRelationship("BridaTix", "FK_IM_Contacts_0", "ChatUser", RelationshipMultiplicity.One, typeof(ChatUser), "IM_Contacts", RelationshipMultiplicity.Many, typeof(Contact), true)]
[assembly: EdmRelationship("BridaTix", "FK_IM_AddressBooks_0", "ChatUser", RelationshipMultiplicity.One, typeof(ChatUser), "IM_AddressBooks", RelationshipMultiplicity.Many, typeof(AddressBook), true)]
[assembly: EdmRelationship("BridaTix", "FK_IM_Preferences_0", "ChatUser", RelationshipMultiplicity.One, typeof(ChatUser), "IM_Preferences", RelationshipMultiplicity.Many, typeof(LocalPreference), true)]
[assembly: EdmRelationship("BridaTix", "FK_IM_MissedCalls_0", "ChatUser", RelationshipMultiplicity.One, typeof(ChatUser), "IM_MissedCalls", RelationshipMultiplicity.Many, typeof(MissedCall), true)]
[assembly: EdmRelationship("BridaTix", "FK_IM_TerminatedCalls_0", "ChatUser", RelationshipMultiplicity.One, typeof(ChatUser), "IM_TerminatedCalls", RelationshipMultiplicity.Many, typeof(TerminatedCall), true)]

namespace BridaTix.LocalStore.Models
{
    /// <summary>
    /// Option row of the swCfgOpt table: a Value under a Name in a group (Grp), e.g. Appli/Version.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "AdminOption")]
    public class AdminOption : EntityObject
    {
        /// <summary>
        /// Entity key: the framework identifies a tracked row by this value, which is why this
        /// setter checks for equality before reporting and the other columns' setters do not.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only a real change is reported. Writing the same Id again, such as 5 over 5,
                // skips both notifications, so an attached entity gets no key-change notice from a
                // no-op assignment.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    // For a long, SetValidValue returns the value as given; only the string
                    // overload validates.
                    _Id = StructuralObject.SetValidValue(value);
                    // The change is reported after the write, so PropertyChanged listeners that
                    // read Id see the new value.
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// The field is private and only the Id property touches it, so every change passes through
        /// the notifications above.
        /// </summary>
        private long _Id;

        /// <summary>
        /// Group part of the option's name. It is non-nullable, so a null assignment is rejected in
        /// the setter below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Grp
        {
            get
            {
                return _Grp;
            }
            set
            {
                // Changing is reported before the field is written so the tracker can capture the
                // original value. Unlike Id, non-key setters report even when the new value equals
                // the old one, so a same-value write still counts as a change.
                ReportPropertyChanging("Grp");
                // Passing false makes a null value throw ConstraintException, which leaves _Grp at
                // its old value. An empty string is accepted.
                _Grp = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Grp");
            }
        }
        private string _Grp;

        /// <summary>
        /// Together with Grp this names the option, as in the summary's Appli/Version. Both columns
        /// refuse null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        /// <summary>
        /// The only AdminOption column declared nullable, so an option row can exist with no value.
        /// The setter passes true and stores null as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                ReportPropertyChanging("Value");
                _Value = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Value");
            }
        }
        private string _Value;

    }

    /// <summary>
    /// Chat status row; nothing reads or writes its members beyond the key.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "ChatStatus")]
    public class ChatStatus : EntityObject
    {
        /// <summary>
        /// The only member of this entity. Contact.ChatStatus is a plain int, and no relationship
        /// between it and this type is declared above.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

    }

    /// <summary>
    /// Contact cached for its owner, keyed by Id and owned by a ChatUser through FK_IM_Contacts_0.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "Contact")]
    public class Contact : EntityObject
    {
        /// <summary>
        /// Contact row key. UserId and CTIUserID below record whose cache the row belongs to, and
        /// CTI, ExtNum and the name fields describe the contact itself.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        /// <summary>
        /// Foreign key column of FK_IM_Contacts_0. It and Owner describe the same link, so they
        /// must name the same ChatUser.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }
        private long _UserId;

        /// <summary>
        /// Second half of the owner identity alongside UserId. It refuses null, so a contact built
        /// in code needs it set. Rows that came through the upgrade SQL had it copied from
        /// IM_Users.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string CTIUserID
        {
            get
            {
                return _CTIUserID;
            }
            set
            {
                ReportPropertyChanging("CTIUserID");
                _CTIUserID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CTIUserID");
            }
        }
        private string _CTIUserID;

        /// <summary>
        /// CTI and ExtNum are required strings. SetValidValue(value, false) throws
        /// ConstraintException on null, so a caller mapping incoming data must supply a string for
        /// each.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string CTI
        {
            get
            {
                return _CTI;
            }
            set
            {
                ReportPropertyChanging("CTI");
                _CTI = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CTI");
            }
        }
        private string _CTI;

        /// <summary>
        /// Required like CTI, with the same setter pattern and the same null rejection.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string ExtNum
        {
            get
            {
                return _ExtNum;
            }
            set
            {
                ReportPropertyChanging("ExtNum");
                _ExtNum = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ExtNum");
            }
        }
        private string _ExtNum;

        /// <summary>
        /// FirstName, LastName, FullName and ImageHash all accept null, matching IsNullable = true,
        /// so a contact can be stored with none of them filled.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                ReportPropertyChanging("FirstName");
                _FirstName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FirstName");
            }
        }
        private string _FirstName;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LastName");
            }
        }
        private string _LastName;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string FullName
        {
            get
            {
                return _FullName;
            }
            set
            {
                ReportPropertyChanging("FullName");
                _FullName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FullName");
            }
        }
        private string _FullName;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ImageHash
        {
            get
            {
                return _ImageHash;
            }
            set
            {
                ReportPropertyChanging("ImageHash");
                _ImageHash = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ImageHash");
            }
        }
        private string _ImageHash;

        /// <summary>
        /// Stored as a plain int, not as a navigation to the ChatStatus entity. No relationship
        /// between the two is declared, so the framework neither loads nor joins anything from this
        /// value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int ChatStatus
        {
            get
            {
                return _ChatStatus;
            }
            set
            {
                ReportPropertyChanging("ChatStatus");
                _ChatStatus = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ChatStatus");
            }
        }
        private int _ChatStatus;

        /// <summary>
        /// Navigation to the owning user. XmlIgnore and SoapIgnore keep it out of XML and SOAP
        /// serialization. DataMember keeps it in data-contract graphs, where IsReference = true
        /// lets a ChatUser and its contacts refer to each other without looping.
        /// </summary>
        [SoapIgnore()]
        [DataMemberAttribute()]
        [XmlIgnore]
        [EdmRelationshipNavigationProperty("BridaTix", "FK_IM_Contacts_0", "ChatUser")]
        public ChatUser Owner
        {
            get
            {
                // Resolved through the RelationshipManager rather than a field. The name here is
                // namespace-qualified (BridaTix.FK_IM_Contacts_0), and it and the role ChatUser
                // must match the assembly declaration, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_Contacts_0", "ChatUser").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_Contacts_0", "ChatUser").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself, for callers that need to Load the owner or read its
        /// EntityKey without the ChatUser object. Browsable(false) hides it from designers.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<ChatUser> OwnerReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_Contacts_0", "ChatUser");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null one is attached under FK_IM_Contacts_0 through
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChatUser>("BridaTix.FK_IM_Contacts_0", "ChatUser", value);
                }
            }
        }

    }

    /// <summary>
    /// Entry of a cached address book, linked to the book by AbID and to its user by UserId and CTIUserID.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "AddressBookEntry")]
    public class AddressBookEntry : EntityObject
    {
        /// <summary>
        /// Row key only. The entry's identity within the address book data is AbEntryID, a separate
        /// string.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        /// <summary>
        /// String link to the address book. No EdmRelationship covers this class, so the framework
        /// won't load or remove anything across AbID, and queries must join on it explicitly.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string AbID
        {
            get
            {
                return _AbID;
            }
            set
            {
                ReportPropertyChanging("AbID");
                _AbID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AbID");
            }
        }
        private string _AbID;

        /// <summary>
        /// UserId and CTIUserID together scope the entry to its owner, the same pair the upgrade
        /// SQL fills for address books and contacts. Both refuse null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                // Like the other non-key setters, it reports without an equality check, so
                // assigning the current UserId again still raises both notifications.
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }
        private long _UserId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string CTIUserID
        {
            get
            {
                return _CTIUserID;
            }
            set
            {
                ReportPropertyChanging("CTIUserID");
                _CTIUserID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CTIUserID");
            }
        }
        private string _CTIUserID;

        /// <summary>
        /// Identity of the entry within its book. AddressBookEntryDetail rows point back to it
        /// through their own AbEntryID string, not through an EntityKey.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string AbEntryID
        {
            get
            {
                return _AbEntryID;
            }
            set
            {
                ReportPropertyChanging("AbEntryID");
                _AbEntryID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AbEntryID");
            }
        }
        private string _AbEntryID;

        /// <summary>
        /// Company, Name and Surname are all nullable, so any of them may be absent on an entry.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Company
        {
            get
            {
                return _Company;
            }
            set
            {
                ReportPropertyChanging("Company");
                _Company = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Company");
            }
        }
        private string _Company;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Surname
        {
            get
            {
                return _Surname;
            }
            set
            {
                ReportPropertyChanging("Surname");
                _Surname = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Surname");
            }
        }
        private string _Surname;

    }

    /// <summary>
    /// Number or address of an address book entry, linked to it by AbEntryID and to its user by UserId and CTIUserID.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "AddressBookEntryDetail")]
    public class AddressBookEntryDetail : EntityObject
    {
        /// <summary>
        /// Row key. The link to the parent entry is the AbEntryID string, not this number.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        /// <summary>
        /// Must equal an AddressBookEntry.AbEntryID value to belong to that entry. It is a plain
        /// string link with no relationship declared, so the framework neither loads nor removes
        /// details together with their entry.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string AbEntryID
        {
            get
            {
                return _AbEntryID;
            }
            set
            {
                ReportPropertyChanging("AbEntryID");
                _AbEntryID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AbEntryID");
            }
        }
        private string _AbEntryID;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }
        private long _UserId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string CTIUserID
        {
            get
            {
                return _CTIUserID;
            }
            set
            {
                ReportPropertyChanging("CTIUserID");
                _CTIUserID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CTIUserID");
            }
        }
        private string _CTIUserID;

        /// <summary>
        /// AbEntryDataID, Data, ShortNumber and TypeID accept null. Besides the identifiers,
        /// TypeLabel is the only required column of a detail.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AbEntryDataID
        {
            get
            {
                return _AbEntryDataID;
            }
            set
            {
                ReportPropertyChanging("AbEntryDataID");
                _AbEntryDataID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AbEntryDataID");
            }
        }
        private string _AbEntryDataID;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Data
        {
            get
            {
                return _Data;
            }
            set
            {
                ReportPropertyChanging("Data");
                _Data = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Data");
            }
        }
        private string _Data;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ShortNumber
        {
            get
            {
                return _ShortNumber;
            }
            set
            {
                ReportPropertyChanging("ShortNumber");
                _ShortNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ShortNumber");
            }
        }
        private string _ShortNumber;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string TypeID
        {
            get
            {
                return _TypeID;
            }
            set
            {
                ReportPropertyChanging("TypeID");
                _TypeID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TypeID");
            }
        }
        private string _TypeID;

        /// <summary>
        /// Required, unlike TypeID beside it: the setter throws ConstraintException when given
        /// null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string TypeLabel
        {
            get
            {
                return _TypeLabel;
            }
            set
            {
                ReportPropertyChanging("TypeLabel");
                _TypeLabel = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TypeLabel");
            }
        }
        private string _TypeLabel;

    }

    /// <summary>
    /// Preference of one user (PrefCode/PrefValue), owned by a ChatUser through FK_IM_Preferences_0.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "LocalPreference")]
    public class LocalPreference : EntityObject
    {
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        /// <summary>
        /// Foreign key of FK_IM_Preferences_0. Unlike Contact, LocalPreference has no CTIUserID, so
        /// a preference is tied to its owner by UserId alone.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }
        private long _UserId;

        /// <summary>
        /// Required code naming the preference. PrefValue beside it may be null, so a row can hold
        /// a PrefCode with no setting.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string PrefCode
        {
            get
            {
                return _PrefCode;
            }
            set
            {
                ReportPropertyChanging("PrefCode");
                _PrefCode = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PrefCode");
            }
        }
        private string _PrefCode;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PrefValue
        {
            get
            {
                return _PrefValue;
            }
            set
            {
                ReportPropertyChanging("PrefValue");
                _PrefValue = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PrefValue");
            }
        }
        private string _PrefValue;

        /// <summary>
        /// Same navigation pattern as Contact.Owner, on FK_IM_Preferences_0. The XML and SOAP
        /// attributes keep those serializers from following the link back to the user.
        /// </summary>
        [SoapIgnore()]
        [DataMemberAttribute()]
        [XmlIgnore]
        [EdmRelationshipNavigationProperty("BridaTix", "FK_IM_Preferences_0", "ChatUser")]
        public ChatUser Owner
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_Preferences_0", "ChatUser").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_Preferences_0", "ChatUser").Value = value;
            }
        }

        /// <summary>
        /// The setter mirrors Contact.OwnerReference: null is skipped, and a given reference is
        /// attached under the preferences relationship.
        /// </summary>
        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<ChatUser> OwnerReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_Preferences_0", "ChatUser");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChatUser>("BridaTix.FK_IM_Preferences_0", "ChatUser", value);
                }
            }
        }

    }

    /// <summary>
    /// Server resource catalog row: a group row (IsGroup 1) holds the hash of the whole list, child rows one item each; IsChecked 1 once the item is downloaded.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "GlobalPreference")]
    public class GlobalPreference : EntityObject
    {
        /// <summary>
        /// This type has no UserId column and no declared relationship to ChatUser, so its rows are
        /// not held per user.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        /// <summary>
        /// Required key of the catalog item or group. Group rows and child rows are told apart by
        /// IsGroup, not by the form of this key.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string PrefKey
        {
            get
            {
                return _PrefKey;
            }
            set
            {
                ReportPropertyChanging("PrefKey");
                _PrefKey = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PrefKey");
            }
        }
        private string _PrefKey;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PrefValue
        {
            get
            {
                return _PrefValue;
            }
            set
            {
                ReportPropertyChanging("PrefValue");
                _PrefValue = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PrefValue");
            }
        }
        private string _PrefValue;

        /// <summary>
        /// Nullable, so child rows can leave it unset. On a group row it carries the list hash
        /// described in the summary.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HashKey
        {
            get
            {
                return _HashKey;
            }
            set
            {
                ReportPropertyChanging("HashKey");
                _HashKey = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("HashKey");
            }
        }
        private string _HashKey;

        /// <summary>
        /// Flag kept as an int: 1 marks a group row. The setter takes any int, so a value other
        /// than 0 or 1 is stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int IsGroup
        {
            get
            {
                return _IsGroup;
            }
            set
            {
                ReportPropertyChanging("IsGroup");
                _IsGroup = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsGroup");
            }
        }
        private int _IsGroup;

        /// <summary>
        /// Also an int flag, set to 1 once the item is downloaded, per the summary. The backing
        /// field starts at 0, so a newly built row reads as not downloaded until it is set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                ReportPropertyChanging("IsChecked");
                _IsChecked = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsChecked");
            }
        }
        private int _IsChecked;

        /// <summary>
        /// Optional text, nullable like PrefValue and HashKey. Besides Id, only PrefKey, IsGroup
        /// and IsChecked must carry values.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Shortcut
        {
            get
            {
                return _Shortcut;
            }
            set
            {
                ReportPropertyChanging("Shortcut");
                _Shortcut = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Shortcut");
            }
        }
        private string _Shortcut;

    }

}
