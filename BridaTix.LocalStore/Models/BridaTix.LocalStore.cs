#pragma warning disable 1591

using System;

namespace BridaTix.LocalStore.Models
{
	#region Entities
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BridaTix", Name="Message")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class Message : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Id is one half of Message's entity key; UserId is also marked EntityKeyProperty=true, so
		/// a Message is identified by the pair (Id, UserId), not by Id alone.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public String Id
		{
			get
			{
				return _Id;
			}
			set
			{
				// The key setter only runs when the value differs, so assigning the same key again
				// never reaches change tracking. On a fresh Message, _Id starts as null, so
				// assigning null skips the whole body: no SetValidValue null check runs and the
				// key stays null.
				if (_Id != value)
				{
					// The steps run in a fixed order. The Changing hook and ReportPropertyChanging
					// come before the field write so the change tracker can see the old value
					// first. ReportPropertyChanged and the Changed hook come after the write.
					OnIdChanging(value);
					ReportPropertyChanging("Id");
					// Passing false marks the value as non-nullable: SetValidValue throws
					// ConstraintException for null, and the field is then left unchanged.
					_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("Id");
					OnIdChanged();
				}
			}
		}
		/// <summary>
		/// Holds the key value; it starts as null until the setter runs with a non-null value.
		/// </summary>
		private String _Id;
		/// <summary>
		/// These partial methods have no body in this file; if no other part of the class
		/// implements them, the compiler drops the calls together with their arguments.
		/// </summary>
		partial void OnIdChanging(String value);
		partial void OnIdChanged();



		/// <summary>
		/// RoomID is a plain string column; the setter does not read or update the IM_Rooms
		/// navigation, so the two can differ unless callers keep them aligned.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String RoomID
		{
			get
			{
				return _RoomID;
			}
			set
			{
				// Non-key setters have no equality guard, so assigning an equal value still calls
				// both hooks and reports a change to the tracker.
				OnRoomIDChanging(value);
				ReportPropertyChanging("RoomID");
				_RoomID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("RoomID");
				OnRoomIDChanged();
			}
		}
		private String _RoomID;
		partial void OnRoomIDChanging(String value);
		partial void OnRoomIDChanged();



		/// <summary>
		/// MsgTime is kept as a string and is never parsed here; any format is accepted as long as
		/// it is not null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String MsgTime
		{
			get
			{
				return _MsgTime;
			}
			set
			{
				OnMsgTimeChanging(value);
				ReportPropertyChanging("MsgTime");
				_MsgTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("MsgTime");
				OnMsgTimeChanged();
			}
		}
		private String _MsgTime;
		partial void OnMsgTimeChanging(String value);
		partial void OnMsgTimeChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String MsgText
		{
			get
			{
				return _MsgText;
			}
			set
			{
				OnMsgTextChanging(value);
				ReportPropertyChanging("MsgText");
				_MsgText = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("MsgText");
				OnMsgTextChanged();
			}
		}
		private String _MsgText;
		partial void OnMsgTextChanging(String value);
		partial void OnMsgTextChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String SenderCTI
		{
			get
			{
				return _SenderCTI;
			}
			set
			{
				OnSenderCTIChanging(value);
				ReportPropertyChanging("SenderCTI");
				_SenderCTI = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("SenderCTI");
				OnSenderCTIChanged();
			}
		}
		private String _SenderCTI;
		partial void OnSenderCTIChanging(String value);
		partial void OnSenderCTIChanged();



		/// <summary>
		/// IsRead is a non-nullable Boolean and starts as false on a new instance.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean IsRead
		{
			get
			{
				return _IsRead;
			}
			set
			{
				OnIsReadChanging(value);
				ReportPropertyChanging("IsRead");
				// This is the value-type overload of SetValidValue, which takes no nullability
				// flag, so no null check applies here.
				_IsRead = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsRead");
				OnIsReadChanged();
			}
		}
		private Boolean _IsRead;
		partial void OnIsReadChanging(Boolean value);
		partial void OnIsReadChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String SenderName
		{
			get
			{
				return _SenderName;
			}
			set
			{
				OnSenderNameChanging(value);
				ReportPropertyChanging("SenderName");
				_SenderName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("SenderName");
				OnSenderNameChanged();
			}
		}
		private String _SenderName;
		partial void OnSenderNameChanging(String value);
		partial void OnSenderNameChanged();



		/// <summary>
		/// Second part of Message's composite key; both Id and UserId should be set before the
		/// entity is attached, because the key is read from them.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public Int64 UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				// A new Message starts with _UserId at 0, so assigning 0 skips the body and
				// neither hook nor change report fires; assigning 5 runs all five steps once.
				if (_UserId != value)
				{
					OnUserIdChanging(value);
					ReportPropertyChanging("UserId");
					_UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					ReportPropertyChanged("UserId");
					OnUserIdChanged();
				}
			}
		}
		private Int64 _UserId;
		partial void OnUserIdChanging(Int64 value);
		partial void OnUserIdChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String FileName
		{
			get
			{
				return _FileName;
			}
			set
			{
				OnFileNameChanging(value);
				ReportPropertyChanging("FileName");
				_FileName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("FileName");
				OnFileNameChanged();
			}
		}
		private String _FileName;
		partial void OnFileNameChanging(String value);
		partial void OnFileNameChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String FileHash
		{
			get
			{
				return _FileHash;
			}
			set
			{
				OnFileHashChanging(value);
				ReportPropertyChanging("FileHash");
				_FileHash = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("FileHash");
				OnFileHashChanged();
			}
		}
		private String _FileHash;
		partial void OnFileHashChanging(String value);
		partial void OnFileHashChanged();



		/// <summary>
		/// FileSize and RealFileSize are strings, while FileStatus is an Int32; none of them is
		/// converted or checked here beyond the non-null rule for the strings.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String FileSize
		{
			get
			{
				return _FileSize;
			}
			set
			{
				OnFileSizeChanging(value);
				ReportPropertyChanging("FileSize");
				_FileSize = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("FileSize");
				OnFileSizeChanged();
			}
		}
		private String _FileSize;
		partial void OnFileSizeChanging(String value);
		partial void OnFileSizeChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Int32 FileStatus
		{
			get
			{
				return _FileStatus;
			}
			set
			{
				OnFileStatusChanging(value);
				ReportPropertyChanging("FileStatus");
				_FileStatus = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("FileStatus");
				OnFileStatusChanged();
			}
		}
		private Int32 _FileStatus;
		partial void OnFileStatusChanging(Int32 value);
		partial void OnFileStatusChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String RealFileSize
		{
			get
			{
				return _RealFileSize;
			}
			set
			{
				OnRealFileSizeChanging(value);
				ReportPropertyChanging("RealFileSize");
				_RealFileSize = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("RealFileSize");
				OnRealFileSizeChanged();
			}
		}
		private String _RealFileSize;
		partial void OnRealFileSizeChanging(String value);
		partial void OnRealFileSizeChanged();




		/// <summary>
		/// This navigation to the owning ChatRoom is resolved by relationship name
		/// "BridaTix.FK_IM_Messages_01" and target role "ChatRoom". Both strings must match the
		/// conceptual model, and a mismatch compiles but fails at runtime. XML and SOAP
		/// serialization skip the room. DataContract serialization keeps it, and IsReference=true
		/// on the types preserves shared references and cycles there.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_Messages_01", "ChatRoom")]
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		public ChatRoom IM_Rooms
		{
			get
			{
				// The reference is looked up by relationship name and role on every access; Value
				// returns whatever ChatRoom the reference currently holds, which can be null when
				// none is attached or loaded.
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatRoom>("BridaTix.FK_IM_Messages_01", "ChatRoom").Value;
			}
			// Assigning here changes only the relationship; assigning null removes the link, and
			// RoomID is left as it was.
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatRoom>("BridaTix.FK_IM_Messages_01", "ChatRoom").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.ComponentModel.Browsable(false)]
		public global::System.Data.Objects.DataClasses.EntityReference<ChatRoom> IM_RoomsReference
		{
			// Returns the EntityReference itself, so callers can Load the room or work with its
			// EntityKey without touching the Value property.
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatRoom>("BridaTix.FK_IM_Messages_01", "ChatRoom");
			}
			set
			{
				// A null assignment is ignored, so the existing reference stays in place; a
				// non-null one goes to InitializeRelatedReference.
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChatRoom>("BridaTix.FK_IM_Messages_01", "ChatRoom", value);
				}
			}
		}
		
		/// <summary>
		/// Create a new Message object.
		/// </summary>
		/// <param name="id">Initial value of Id.</param>
		/// <param name="roomID">Initial value of RoomID.</param>
		/// <param name="msgTime">Initial value of MsgTime.</param>
		/// <param name="msgText">Initial value of MsgText.</param>
		/// <param name="senderCTI">Initial value of SenderCTI.</param>
		/// <param name="isRead">Initial value of IsRead.</param>
		/// <param name="senderName">Initial value of SenderName.</param>
		/// <param name="userId">Initial value of UserId.</param>
		/// <param name="fileName">Initial value of FileName.</param>
		/// <param name="fileHash">Initial value of FileHash.</param>
		/// <param name="fileSize">Initial value of FileSize.</param>
		/// <param name="fileStatus">Initial value of FileStatus.</param>
		/// <param name="realFileSize">Initial value of RealFileSize.</param>
		public static Message CreateMessage(global::System.String id, global::System.String roomID, global::System.String msgTime, global::System.String msgText, global::System.String senderCTI, global::System.Boolean isRead, global::System.String senderName, global::System.Int64 userId, global::System.String fileName, global::System.String fileHash, global::System.String fileSize, global::System.Int32 fileStatus, global::System.String realFileSize)
		{
			// Builds the entity with a parameterless constructor, then assigns each value through
			// its setter, so every null check and change report applies as if the caller had set
			// the properties one by one.
			Message message = new Message();
			// Assigning the key first means a null id is skipped by the equality guard, as traced
			// on the Id setter, rather than raising an error.
			message.Id = id;
			message.RoomID = roomID;
			message.MsgTime = msgTime;
			// If msgText is null, SetValidValue throws here after Id, RoomID and MsgTime are
			// already set; the half-built object is never returned.
			message.MsgText = msgText;
			message.SenderCTI = senderCTI;
			message.IsRead = isRead;
			message.SenderName = senderName;
			// A userId of 0 matches the default field value, so this assignment does nothing, and
			// the key part stays 0.
			message.UserId = userId;
			message.FileName = fileName;
			message.FileHash = fileHash;
			message.FileSize = fileSize;
			message.FileStatus = fileStatus;
			message.RealFileSize = realFileSize;
			return message;
		}
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BridaTix", Name="MissedCall")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class MissedCall : global::System.Data.Objects.DataClasses.EntityObject, global::BridaTix.Common.Models.IHistoryCall
	{
		/// <summary>
		/// MissedCall uses a single Int64 key, unlike Message, which has a two-part key.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public Int64 Id
		{
			get
			{
				return _Id;
			}
			set
			{
				// Same guard as the other key setters: a fresh MissedCall has _Id at 0, so
				// assigning 0 reports nothing.
				if (_Id != value)
				{
					OnIdChanging(value);
					ReportPropertyChanging("Id");
					_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
					OnIdChanged();
				}
			}
		}
		private Int64 _Id;
		partial void OnIdChanging(Int64 value);
		partial void OnIdChanged();



		/// <summary>
		/// UserId is an ordinary column here, not part of the key, and is not synced with the Owner
		/// navigation.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Int64 UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				OnUserIdChanging(value);
				ReportPropertyChanging("UserId");
				_UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("UserId");
				OnUserIdChanged();
			}
		}
		private Int64 _UserId;
		partial void OnUserIdChanging(Int64 value);
		partial void OnUserIdChanged();



		/// <summary>
		/// CdrID is an Int32, while Id and UserId are Int64; values beyond the Int32 range cannot
		/// be stored in this property.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Int32 CdrID
		{
			get
			{
				return _CdrID;
			}
			set
			{
				OnCdrIDChanging(value);
				ReportPropertyChanging("CdrID");
				_CdrID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("CdrID");
				OnCdrIDChanged();
			}
		}
		private Int32 _CdrID;
		partial void OnCdrIDChanging(Int32 value);
		partial void OnCdrIDChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean IsShown
		{
			get
			{
				return _IsShown;
			}
			set
			{
				OnIsShownChanging(value);
				ReportPropertyChanging("IsShown");
				_IsShown = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsShown");
				OnIsShownChanged();
			}
		}
		private Boolean _IsShown;
		partial void OnIsShownChanging(Boolean value);
		partial void OnIsShownChanged();



		/// <summary>
		/// CallDate is a non-nullable DateTime; on a new instance it holds DateTime.MinValue until
		/// assigned.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
				// DateTime values go through the value-type overload of SetValidValue unchanged by
				// any null rule.
				_CallDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("CallDate");
				OnCallDateChanged();
			}
		}
		private global::System.DateTime _CallDate;
		partial void OnCallDateChanging(global::System.DateTime value);
		partial void OnCallDateChanged();



		/// <summary>
		/// Duration is stored as a string and never parsed here, so any non-null text is accepted.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String Duration
		{
			get
			{
				return _Duration;
			}
			set
			{
				OnDurationChanging(value);
				ReportPropertyChanging("Duration");
				_Duration = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Duration");
				OnDurationChanged();
			}
		}
		private String _Duration;
		partial void OnDurationChanging(String value);
		partial void OnDurationChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean IsBusy
		{
			get
			{
				return _IsBusy;
			}
			set
			{
				OnIsBusyChanging(value);
				ReportPropertyChanging("IsBusy");
				_IsBusy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsBusy");
				OnIsBusyChanged();
			}
		}
		private Boolean _IsBusy;
		partial void OnIsBusyChanging(Boolean value);
		partial void OnIsBusyChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean IsForwarded
		{
			get
			{
				return _IsForwarded;
			}
			set
			{
				OnIsForwardedChanging(value);
				ReportPropertyChanging("IsForwarded");
				_IsForwarded = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsForwarded");
				OnIsForwardedChanged();
			}
		}
		private Boolean _IsForwarded;
		partial void OnIsForwardedChanging(Boolean value);
		partial void OnIsForwardedChanged();



		/// <summary>
		/// CallerID, CalledID and CTIUserID are all non-nullable strings; an empty string passes,
		/// but null throws ConstraintException.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String CallerID
		{
			get
			{
				return _CallerID;
			}
			set
			{
				OnCallerIDChanging(value);
				ReportPropertyChanging("CallerID");
				_CallerID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("CallerID");
				OnCallerIDChanged();
			}
		}
		private String _CallerID;
		partial void OnCallerIDChanging(String value);
		partial void OnCallerIDChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String CalledID
		{
			get
			{
				return _CalledID;
			}
			set
			{
				OnCalledIDChanging(value);
				ReportPropertyChanging("CalledID");
				_CalledID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("CalledID");
				OnCalledIDChanged();
			}
		}
		private String _CalledID;
		partial void OnCalledIDChanging(String value);
		partial void OnCalledIDChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String CTIUserID
		{
			get
			{
				return _CTIUserID;
			}
			set
			{
				OnCTIUserIDChanging(value);
				ReportPropertyChanging("CTIUserID");
				_CTIUserID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("CTIUserID");
				OnCTIUserIDChanged();
			}
		}
		private String _CTIUserID;
		partial void OnCTIUserIDChanging(String value);
		partial void OnCTIUserIDChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean IsInternal
		{
			get
			{
				return _IsInternal;
			}
			set
			{
				OnIsInternalChanging(value);
				ReportPropertyChanging("IsInternal");
				_IsInternal = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsInternal");
				OnIsInternalChanged();
			}
		}
		private Boolean _IsInternal;
		partial void OnIsInternalChanging(Boolean value);
		partial void OnIsInternalChanged();



		/// <summary>
		/// Notes is non-nullable too, so a call with no notes must pass an empty string rather than
		/// null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String Notes
		{
			get
			{
				return _Notes;
			}
			set
			{
				OnNotesChanging(value);
				ReportPropertyChanging("Notes");
				_Notes = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Notes");
				OnNotesChanged();
			}
		}
		private String _Notes;
		partial void OnNotesChanging(String value);
		partial void OnNotesChanged();



		/// <summary>
		/// CallType is free text here; no set of allowed values is checked.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String CallType
		{
			get
			{
				return _CallType;
			}
			set
			{
				OnCallTypeChanging(value);
				ReportPropertyChanging("CallType");
				_CallType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("CallType");
				OnCallTypeChanged();
			}
		}
		private String _CallType;
		partial void OnCallTypeChanging(String value);
		partial void OnCallTypeChanged();




		/// <summary>
		/// The Owner navigation uses relationship "BridaTix.FK_IM_MissedCalls_0" with role
		/// "ChatUser". This setter changes only the relationship and leaves the scalar UserId as it
		/// is.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_MissedCalls_0", "ChatUser")]
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		public ChatUser Owner
		{
			// Reads the ChatUser through relationship "BridaTix.FK_IM_MissedCalls_0" on each call;
			// the result can be null when no user is attached or loaded.
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_MissedCalls_0", "ChatUser").Value;
			}
			// Assigning null here detaches the owner link; XML and SOAP serialization skip Owner,
			// while DataContract serialization keeps it.
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_MissedCalls_0", "ChatUser").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.ComponentModel.Browsable(false)]
		public global::System.Data.Objects.DataClasses.EntityReference<ChatUser> OwnerReference
		{
			// Exposes the EntityReference for Load or EntityKey access; Browsable(false) hides it
			// from designers and property grids.
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatUser>("BridaTix.FK_IM_MissedCalls_0", "ChatUser");
			}
			set
			{
				// As with the room references, a null value is ignored and the current reference
				// is kept.
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChatUser>("BridaTix.FK_IM_MissedCalls_0", "ChatUser", value);
				}
			}
		}
		
		/// <summary>
		/// Create a new MissedCall object.
		/// </summary>
		/// <param name="id">Initial value of Id.</param>
		/// <param name="userId">Initial value of UserId.</param>
		/// <param name="cdrID">Initial value of CdrID.</param>
		/// <param name="isShown">Initial value of IsShown.</param>
		/// <param name="callDate">Initial value of CallDate.</param>
		/// <param name="duration">Initial value of Duration.</param>
		/// <param name="isBusy">Initial value of IsBusy.</param>
		/// <param name="isForwarded">Initial value of IsForwarded.</param>
		/// <param name="callerID">Initial value of CallerID.</param>
		/// <param name="calledID">Initial value of CalledID.</param>
		/// <param name="cTIUserID">Initial value of CTIUserID.</param>
		/// <param name="isInternal">Initial value of IsInternal.</param>
		/// <param name="notes">Initial value of Notes.</param>
		/// <param name="callType">Initial value of CallType.</param>
		public static MissedCall CreateMissedCall(global::System.Int64 id, global::System.Int64 userId, global::System.Int32 cdrID, global::System.Boolean isShown, global::System.DateTime callDate, global::System.String duration, global::System.Boolean isBusy, global::System.Boolean isForwarded, global::System.String callerID, global::System.String calledID, global::System.String cTIUserID, global::System.Boolean isInternal, global::System.String notes, global::System.String callType)
		{
			// Sets all fourteen properties in order; a null duration throws before the later
			// fields are set.
			MissedCall missedCall = new MissedCall();
			missedCall.Id = id;
			missedCall.UserId = userId;
			missedCall.CdrID = cdrID;
			missedCall.IsShown = isShown;
			missedCall.CallDate = callDate;
			missedCall.Duration = duration;
			missedCall.IsBusy = isBusy;
			missedCall.IsForwarded = isForwarded;
			missedCall.CallerID = callerID;
			missedCall.CalledID = calledID;
			missedCall.CTIUserID = cTIUserID;
			missedCall.IsInternal = isInternal;
			// Passing null for notes throws here, after every earlier field has been assigned.
			missedCall.Notes = notes;
			missedCall.CallType = callType;
			return missedCall;
		}
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BridaTix", Name="OwnedPreference")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class OwnedPreference : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Single Int64 key; the equality guard below skips reassignment of the same value.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public Int64 Id
		{
			get
			{
				return _Id;
			}
			set
			{
				if (_Id != value)
				{
					OnIdChanging(value);
					ReportPropertyChanging("Id");
					_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
					OnIdChanged();
				}
			}
		}
		private Int64 _Id;
		partial void OnIdChanging(Int64 value);
		partial void OnIdChanged();



		/// <summary>
		/// Code is non-nullable; nothing here makes codes unique, so any uniqueness must be
		/// enforced by the store.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String Code
		{
			get
			{
				return _Code;
			}
			set
			{
				OnCodeChanging(value);
				ReportPropertyChanging("Code");
				_Code = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Code");
				OnCodeChanged();
			}
		}
		private String _Code;
		partial void OnCodeChanging(String value);
		partial void OnCodeChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String Description
		{
			get
			{
				return _Description;
			}
			set
			{
				OnDescriptionChanging(value);
				ReportPropertyChanging("Description");
				_Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Description");
				OnDescriptionChanged();
			}
		}
		private String _Description;
		partial void OnDescriptionChanging(String value);
		partial void OnDescriptionChanged();



		/// <summary>
		/// IsSingle, ClientEnabled and CTIEnabled are independent Boolean flags; nothing in this
		/// class links or validates them together.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean IsSingle
		{
			get
			{
				return _IsSingle;
			}
			set
			{
				OnIsSingleChanging(value);
				ReportPropertyChanging("IsSingle");
				_IsSingle = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsSingle");
				OnIsSingleChanged();
			}
		}
		private Boolean _IsSingle;
		partial void OnIsSingleChanging(Boolean value);
		partial void OnIsSingleChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean ClientEnabled
		{
			get
			{
				return _ClientEnabled;
			}
			set
			{
				OnClientEnabledChanging(value);
				ReportPropertyChanging("ClientEnabled");
				_ClientEnabled = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("ClientEnabled");
				OnClientEnabledChanged();
			}
		}
		private Boolean _ClientEnabled;
		partial void OnClientEnabledChanging(Boolean value);
		partial void OnClientEnabledChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean CTIEnabled
		{
			get
			{
				return _CTIEnabled;
			}
			set
			{
				OnCTIEnabledChanging(value);
				ReportPropertyChanging("CTIEnabled");
				_CTIEnabled = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("CTIEnabled");
				OnCTIEnabledChanged();
			}
		}
		private Boolean _CTIEnabled;
		partial void OnCTIEnabledChanging(Boolean value);
		partial void OnCTIEnabledChanged();
		
		/// <summary>
		/// Create a new OwnedPreference object.
		/// </summary>
		/// <param name="id">Initial value of Id.</param>
		/// <param name="code">Initial value of Code.</param>
		/// <param name="description">Initial value of Description.</param>
		/// <param name="isSingle">Initial value of IsSingle.</param>
		/// <param name="clientEnabled">Initial value of ClientEnabled.</param>
		/// <param name="cTIEnabled">Initial value of CTIEnabled.</param>
		public static OwnedPreference CreateOwnedPreference(global::System.Int64 id, global::System.String code, global::System.String description, global::System.Boolean isSingle, global::System.Boolean clientEnabled, global::System.Boolean cTIEnabled)
		{
			// Sets the six values through their setters; a null code or description throws
			// ConstraintException before the object is returned.
			OwnedPreference ownedPreference = new OwnedPreference();
			ownedPreference.Id = id;
			ownedPreference.Code = code;
			ownedPreference.Description = description;
			ownedPreference.IsSingle = isSingle;
			ownedPreference.ClientEnabled = clientEnabled;
			ownedPreference.CTIEnabled = cTIEnabled;
			return ownedPreference;
		}
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BridaTix", Name="Recipient")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class Recipient : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Recipient also uses a single Int64 key.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		public Int64 Id
		{
			get
			{
				return _Id;
			}
			set
			{
				if (_Id != value)
				{
					OnIdChanging(value);
					ReportPropertyChanging("Id");
					_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
					OnIdChanged();
				}
			}
		}
		private Int64 _Id;
		partial void OnIdChanging(Int64 value);
		partial void OnIdChanged();



		/// <summary>
		/// RoomID is a plain string column and is not changed by assigning IM_Rooms.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String RoomID
		{
			get
			{
				return _RoomID;
			}
			set
			{
				OnRoomIDChanging(value);
				ReportPropertyChanging("RoomID");
				_RoomID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("RoomID");
				OnRoomIDChanged();
			}
		}
		private String _RoomID;
		partial void OnRoomIDChanging(String value);
		partial void OnRoomIDChanged();



		/// <summary>
		/// CTI is a non-nullable string; null throws, but an empty string is accepted.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public String CTI
		{
			get
			{
				return _CTI;
			}
			set
			{
				OnCTIChanging(value);
				ReportPropertyChanging("CTI");
				_CTI = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("CTI");
				OnCTIChanged();
			}
		}
		private String _CTI;
		partial void OnCTIChanging(String value);
		partial void OnCTIChanged();



		/// <summary>
		/// FullName is the only property in this file marked IsNullable=true, so it may hold null.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		public String FullName
		{
			get
			{
				return _FullName;
			}
			set
			{
				OnFullNameChanging(value);
				ReportPropertyChanging("FullName");
				// Passing true lets SetValidValue accept null, so no ConstraintException is raised
				// for this property.
				_FullName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("FullName");
				OnFullNameChanged();
			}
		}
		private String _FullName;
		partial void OnFullNameChanging(String value);
		partial void OnFullNameChanged();



		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Boolean IsEnabled
		{
			get
			{
				return _IsEnabled;
			}
			set
			{
				OnIsEnabledChanging(value);
				ReportPropertyChanging("IsEnabled");
				_IsEnabled = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IsEnabled");
				OnIsEnabledChanged();
			}
		}
		private Boolean _IsEnabled;
		partial void OnIsEnabledChanging(Boolean value);
		partial void OnIsEnabledChanged();



		/// <summary>
		/// UserId is a plain column here, not part of Recipient's key.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		public Int64 UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				OnUserIdChanging(value);
				ReportPropertyChanging("UserId");
				_UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				ReportPropertyChanged("UserId");
				OnUserIdChanged();
			}
		}
		private Int64 _UserId;
		partial void OnUserIdChanging(Int64 value);
		partial void OnUserIdChanged();




		/// <summary>
		/// The Recipient-to-room navigation uses its own relationship name,
		/// "BridaTix.FK_IM_Recipients_01". It is distinct from the one on Message even though the
		/// target role is also "ChatRoom".
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BridaTix", "FK_IM_Recipients_01", "ChatRoom")]
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		public ChatRoom IM_Rooms
		{
			// The navigation is resolved through "BridaTix.FK_IM_Recipients_01"; it returns null
			// when the reference holds no room.
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatRoom>("BridaTix.FK_IM_Recipients_01", "ChatRoom").Value;
			}
			// Assigning null drops the room link; RoomID stays as it was.
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatRoom>("BridaTix.FK_IM_Recipients_01", "ChatRoom").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.ComponentModel.Browsable(false)]
		public global::System.Data.Objects.DataClasses.EntityReference<ChatRoom> IM_RoomsReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ChatRoom>("BridaTix.FK_IM_Recipients_01", "ChatRoom");
			}
			set
			{
				// A null value is ignored, leaving the current reference in place.
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ChatRoom>("BridaTix.FK_IM_Recipients_01", "ChatRoom", value);
				}
			}
		}

		/// <summary>
		/// Create a new Recipient object.
		/// </summary>
		/// <param name="id">Initial value of Id.</param>
		/// <param name="roomID">Initial value of RoomID.</param>
		/// <param name="cTI">Initial value of CTI.</param>
		/// <param name="isEnabled">Initial value of IsEnabled.</param>
		/// <param name="userId">Initial value of UserId.</param>
		public static Recipient CreateRecipient(global::System.Int64 id, global::System.String roomID, global::System.String cTI, global::System.Boolean isEnabled, global::System.Int64 userId)
		{
			// FullName is not a parameter, so a Recipient built here starts with FullName null,
			// which its nullable setting allows.
			Recipient recipient = new Recipient();
			recipient.Id = id;
			recipient.RoomID = roomID;
			recipient.CTI = cTI;
			recipient.IsEnabled = isEnabled;
			// A userId of 0 still runs the setter, because this non-key UserId has no equality
			// guard.
			recipient.UserId = userId;
			return recipient;
		}
	}

	#endregion
	
}

#pragma warning restore 1591
