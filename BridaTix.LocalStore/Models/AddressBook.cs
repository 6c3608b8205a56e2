/*
 * Defines the address book entity that the Entity Framework object context tracks in its
 * AddressBooks set. Each mapped property setter reports the change to the change tracker before
 * and after storing the value. The static factory fills every non-nullable column in one call.
 * Owner and OwnerReference both reach the ChatUser at the other end of the FK_IM_AddressBooks_0
 * association, whose collection end is ChatUser.AddressBooks, so linking either side updates the
 * other once both are tracked.
 */
namespace BridaTix.LocalStore.Models
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.IO.IsolatedStorage;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using BridaTix.Common;

    /// <summary>
    /// IsReference = true makes the data contract serializer write a shared object once and refer
    /// to it afterwards, so the cycle through Owner and ChatUser.AddressBooks does not recurse.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BridaTix", Name = "AddressBook")]
    public class AddressBook : EntityObject, IAddressBook
    {
        /// <summary>
        /// Returns a detached instance that joins a context only through AddToAddressBooks or
        /// through a tracked related entity. Each string argument goes through a setter that
        /// rejects null, so passing null for abID, abName, hash or cTIUserID throws a
        /// ConstraintException.
        /// </summary>
        public static AddressBook CreateAddressBook(global::System.Int64 id, global::System.Int64 userId, global::System.String abID, global::System.String abName, global::System.String hash, global::System.String cTIUserID)
        {
            AddressBook addressBook = new AddressBook();
            addressBook.Id = id;
            addressBook.UserId = userId;
            addressBook.AbID = abID;
            addressBook.AbName = abName;
            addressBook.Hash = hash;
            addressBook.CTIUserID = cTIUserID;
            return addressBook;
        }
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
                // The change tracker refuses a key change on an attached entity that is not newly
                // added, so this guard lets a same-value assignment pass without reporting a
                // change.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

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
                // Unlike Id, there is no equality check here, so assigning the current value still
                // raises both notifications.
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }
        private long _UserId;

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
                // Passing false for nullability makes a null assignment throw instead of storing
                // null; AbName, Hash and CTIUserID behave the same way.
                _AbID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AbID");
            }
        }
        private string _AbID;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string AbName
        {
            get
            {
                return _AbName;
            }
            set
            {
                ReportPropertyChanging("AbName");
                _AbName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AbName");
            }
        }
        private string _AbName;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Hash
        {
            get
            {
                return _Hash;
            }
            set
            {
                ReportPropertyChanging("Hash");
                _Hash = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Hash");
            }
        }
        private string _Hash;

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

        [SoapIgnore()]
        [DataMemberAttribute()]
        [XmlIgnore]
        [EdmRelationshipNavigationProperty("BridaTix", "FK_IM_AddressBooks_0", "ChatUser")]
        public ChatUser Owner
        {
            get
            {
                // Reads the single ChatUser on the ChatUser role of the association. The result is
                // null when no owner is linked or loaded, and because the container turns lazy
                // loading on, an attached entity fetches its owner on first read.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_AddressBooks_0", "ChatUser").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_AddressBooks_0", "ChatUser").Value = value;
            }
        }

        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<ChatUser> OwnerReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_AddressBooks_0", "ChatUser");
            }
            set
            {
                // A null value is ignored and the current reference stays in place; a non-null one
                // is installed as this entity's end of the association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChatUser>("BridaTix.FK_IM_AddressBooks_0", "ChatUser", value);
                }
            }
        }

        /// <summary>
        /// Carries no mapping attribute and raises no change notification, so the context neither
        /// stores it nor marks the entity modified when it is set.
        /// </summary>
        public bool IsChanged { get; set; }
    }
}
