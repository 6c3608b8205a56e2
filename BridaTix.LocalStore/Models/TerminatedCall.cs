/*
 * Maps one row of the BridaTix TerminatedCall entity set as an Entity Framework EntityObject that
 * also implements IHistoryCall, holding fourteen scalar columns plus an Owner link to a ChatUser.
 * CreateTerminatedCall builds an instance by assigning each column through its property setter.
 * Every setter follows the same sequence: a partial Changing hook, ReportPropertyChanging, a
 * SetValidValue check, ReportPropertyChanged, then a partial Changed hook, so change tracking and
 * property-change notifications see each write. Only the Id setter skips that sequence when the
 * new value equals the stored one. Owner and OwnerReference both read the same relationship end
 * through the RelationshipManager, so a change made through one is seen through the other.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;
using BridaTix.Common.Models;

namespace BridaTix.LocalStore.Models
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BridaTix", Name="TerminatedCall")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class TerminatedCall : EntityObject, IHistoryCall
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new TerminatedCall object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="userId">Initial value of the UserId property.</param>
        /// <param name="cTIUserID">Initial value of the CTIUserID property.</param>
        /// <param name="cdrID">Initial value of the CdrID property.</param>
        /// <param name="isShown">Initial value of the IsShown property.</param>
        /// <param name="isInternal">Initial value of the IsInternal property.</param>
        /// <param name="callDate">Initial value of the CallDate property.</param>
        /// <param name="duration">Initial value of the Duration property.</param>
        /// <param name="isBusy">Initial value of the IsBusy property.</param>
        /// <param name="isForwarded">Initial value of the IsForwarded property.</param>
        /// <param name="callerID">Initial value of the CallerID property.</param>
        /// <param name="calledID">Initial value of the CalledID property.</param>
        /// <param name="notes">Initial value of the Notes property.</param>
        /// <param name="callType">Initial value of the CallType property.</param>
        public static TerminatedCall CreateTerminatedCall(global::System.Int64 id, global::System.Int64 userId, global::System.String cTIUserID, global::System.Int32 cdrID, global::System.Boolean isShown, global::System.Boolean isInternal, global::System.DateTime callDate, global::System.String duration, global::System.Boolean isBusy, global::System.Boolean isForwarded, global::System.String callerID, global::System.String calledID, global::System.String notes, global::System.String callType)
        {
            // The new instance is not attached to any ObjectContext, and the Owner relationship is
            // left unset, so a caller must relate an owner and add the entity to a context
            // separately.
            TerminatedCall terminatedCall = new TerminatedCall();
            // Values go through the public setters rather than the backing fields, so each one
            // passes SetValidValue. If any of the six string arguments is null, the factory throws
            // at that assignment, for example at the Notes line when notes is null.
            terminatedCall.Id = id;
            terminatedCall.UserId = userId;
            terminatedCall.CTIUserID = cTIUserID;
            terminatedCall.CdrID = cdrID;
            terminatedCall.IsShown = isShown;
            terminatedCall.IsInternal = isInternal;
            terminatedCall.CallDate = callDate;
            terminatedCall.Duration = duration;
            terminatedCall.IsBusy = isBusy;
            terminatedCall.IsForwarded = isForwarded;
            terminatedCall.CallerID = callerID;
            terminatedCall.CalledID = calledID;
            terminatedCall.Notes = notes;
            terminatedCall.CallType = callType;
            // Every scalar column is set at this point, including Id. Whether that key is kept or
            // replaced on save depends on the store mapping, not on this method.
            return terminatedCall;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            // Returns the backing field directly; reads have no side effects and raise no
            // notifications.
            get
            {
                return _Id;
            }
            set
            {
                // Only the key setter compares old and new values. Entity Framework rejects a
                // change to a key property of an entity it tracks, unless that entity is added.
                // This guard makes assigning the same Id again a no-op instead of a reported
                // change.
                if (_Id != value)
                {
                    // The hook runs before anything changes, so an implementation in another part
                    // of this partial class sees the old _Id and the incoming value.
                    OnIdChanging(value);
                    // Tells the change tracker and any PropertyChanging listeners that Id is about
                    // to change. It must come before the field write so the original value can
                    // still be recorded.
                    ReportPropertyChanging("Id");
                    // For a value type, SetValidValue returns the value as passed, since an Int64
                    // has no null to reject.
                    _Id = StructuralObject.SetValidValue(value);
                    // Reported after the write so the tracker and PropertyChanged listeners read
                    // the new value. Each write must be bracketed by a matching Changing/Changed
                    // pair.
                    ReportPropertyChanged("Id");
                    // The Changed hook runs last, after listeners have already been notified of
                    // the new value.
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key. It holds 0 until the factory, query materialization or
        /// a caller assigns it.
        /// </summary>
        private global::System.Int64 _Id;
        /// <summary>
        /// Partial method declarations: with no implementing body elsewhere in the partial class,
        /// the calls above compile to nothing and their arguments are not evaluated.
        /// </summary>
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                // Unlike Id, this setter does not compare values. Assigning the current UserId
                // still runs both hooks and both reports. The same holds for every other scalar
                // setter below.
                OnUserIdChanging(value);
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
                OnUserIdChanged();
            }
        }
        private global::System.Int64 _UserId;
        partial void OnUserIdChanging(global::System.Int64 value);
        partial void OnUserIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                OnCTIUserIDChanging(value);
                ReportPropertyChanging("CTIUserID");
                // The false argument marks the column as non-nullable, matching IsNullable=false
                // on the property. A null CTIUserID throws instead of being stored, while an empty
                // string is accepted.
                _CTIUserID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CTIUserID");
                OnCTIUserIDChanged();
            }
        }
        private global::System.String _CTIUserID;
        partial void OnCTIUserIDChanging(global::System.String value);
        partial void OnCTIUserIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CdrID
        {
            get
            {
                return _CdrID;
            }
            set
            {
                OnCdrIDChanging(value);
                ReportPropertyChanging("CdrID");
                _CdrID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CdrID");
                OnCdrIDChanged();
            }
        }
        private global::System.Int32 _CdrID;
        partial void OnCdrIDChanging(global::System.Int32 value);
        partial void OnCdrIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsShown
        {
            get
            {
                return _IsShown;
            }
            set
            {
                // Boolean columns have no null to check, yet the hooks and reports still run on
                // every assignment, even when the value is unchanged.
                OnIsShownChanging(value);
                ReportPropertyChanging("IsShown");
                _IsShown = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsShown");
                OnIsShownChanged();
            }
        }
        private global::System.Boolean _IsShown;
        partial void OnIsShownChanging(global::System.Boolean value);
        partial void OnIsShownChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsInternal
        {
            get
            {
                return _IsInternal;
            }
            set
            {
                OnIsInternalChanging(value);
                ReportPropertyChanging("IsInternal");
                _IsInternal = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsInternal");
                OnIsInternalChanged();
            }
        }
        private global::System.Boolean _IsInternal;
        partial void OnIsInternalChanging(global::System.Boolean value);
        partial void OnIsInternalChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CallDate
        {
            get
            {
                return _CallDate;
            }
            set
            {
                OnCallDateChanging(value);
                ReportPropertyChanging("CallDate");
                _CallDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CallDate");
                OnCallDateChanged();
            }
        }
        private global::System.DateTime _CallDate;
        partial void OnCallDateChanging(global::System.DateTime value);
        partial void OnCallDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                OnDurationChanging(value);
                ReportPropertyChanging("Duration");
                // Duration is kept as a string rather than a TimeSpan, so no parsing or format
                // check happens here. Only null is rejected, and a value like "00:03:15" is stored
                // exactly as given.
                _Duration = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Duration");
                OnDurationChanged();
            }
        }
        private global::System.String _Duration;
        partial void OnDurationChanging(global::System.String value);
        partial void OnDurationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsBusy
        {
            get
            {
                return _IsBusy;
            }
            set
            {
                OnIsBusyChanging(value);
                ReportPropertyChanging("IsBusy");
                _IsBusy = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsBusy");
                OnIsBusyChanged();
            }
        }
        private global::System.Boolean _IsBusy;
        partial void OnIsBusyChanging(global::System.Boolean value);
        partial void OnIsBusyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsForwarded
        {
            get
            {
                return _IsForwarded;
            }
            set
            {
                OnIsForwardedChanging(value);
                ReportPropertyChanging("IsForwarded");
                _IsForwarded = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsForwarded");
                OnIsForwardedChanged();
            }
        }
        private global::System.Boolean _IsForwarded;
        partial void OnIsForwardedChanging(global::System.Boolean value);
        partial void OnIsForwardedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CallerID
        {
            get
            {
                return _CallerID;
            }
            set
            {
                OnCallerIDChanging(value);
                ReportPropertyChanging("CallerID");
                // CallerID follows the same non-null rule as the other string columns; its content
                // or number format is not checked.
                _CallerID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CallerID");
                OnCallerIDChanged();
            }
        }
        private global::System.String _CallerID;
        partial void OnCallerIDChanging(global::System.String value);
        partial void OnCallerIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CalledID
        {
            get
            {
                return _CalledID;
            }
            set
            {
                OnCalledIDChanging(value);
                ReportPropertyChanging("CalledID");
                _CalledID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CalledID");
                OnCalledIDChanged();
            }
        }
        private global::System.String _CalledID;
        partial void OnCalledIDChanging(global::System.String value);
        partial void OnCalledIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                OnNotesChanging(value);
                ReportPropertyChanging("Notes");
                // Notes cannot be null either, so callers with no notes must pass an empty string.
                _Notes = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Notes");
                OnNotesChanged();
            }
        }
        private global::System.String _Notes;
        partial void OnNotesChanging(global::System.String value);
        partial void OnNotesChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CallType
        {
            get
            {
                return _CallType;
            }
            set
            {
                OnCallTypeChanging(value);
                ReportPropertyChanging("CallType");
                // CallType is a free string; this setter does not restrict it to any set of values
                // and only rejects null.
                _CallType = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CallType");
                OnCallTypeChanged();
            }
        }
        private global::System.String _CallType;
        partial void OnCallTypeChanging(global::System.String value);
        partial void OnCallTypeChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_TerminatedCalls_0", "ChatUser")]
        public ChatUser Owner
        {
            // Owner is marked XmlIgnore and SoapIgnore but also DataMember. XML and SOAP
            // serializers skip it, while DataContract serialization includes it. With
            // IsReference=true on the class, a shared owner is written once rather than
            // duplicated.
            get
            {
                // Looks up the reference end by the relationship name and the target role
                // "ChatUser", then returns its Value. Value is null when no owner is related or
                // the related entity is not loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_TerminatedCalls_0", "ChatUser").Value;
            }
            // Assigning Value relates this call to the given ChatUser, and assigning null removes
            // the link. It writes to the same reference that OwnerReference exposes.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_TerminatedCalls_0", "ChatUser").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ChatUser> OwnerReference
        {
            get
            {
                // Returns the EntityReference object itself, which exposes members such as Load,
                // IsLoaded and EntityKey that the plain Owner property does not.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_TerminatedCalls_0", "ChatUser");
            }
            set
            {
                // Only a non-null value is used. InitializeRelatedReference installs it as this
                // entity's end of the relationship, so DataContract deserialization of
                // OwnerReference can restore the link. Assigning null leaves the current reference
                // in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChatUser>("BridaTix.FK_IM_TerminatedCalls_0", "ChatUser", value);
                }
            }
        }

        #endregion

    }
}
