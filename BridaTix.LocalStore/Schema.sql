-- Schema of the local store at its latest version (see Repository.LOCALDB_TARGET_VERSION), with the rows
-- the code reads and never inserts. OpenDatabase builds the template database from it.
CREATE TABLE swCfgOpt (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Grp nvarchar NOT NULL,
  Name nvarchar NOT NULL,
  Value nvarchar
);
CREATE TABLE IM_Users (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  CTIUserID nvarchar NOT NULL,
  Pwd nvarchar NOT NULL,
  IsActive bit,
  LastLogged datetime,
  SOUser nvarchar NOT NULL,
  FullName nvarchar,
  PbxID nvarchar NOT NULL,
  ClientToken nvarchar,
  ExtNum nvarchar,
  ImageHash nvarchar NOT NULL,
  FirstName nvarchar NOT NULL,
  LastName nvarchar NOT NULL,
  FollowMe nvarchar NOT NULL,
  RememberMe bit NOT NULL
);
CREATE TABLE IM_Messages (
  Id nvarchar NOT NULL,
  UserId integer NOT NULL,
  RoomID nvarchar NOT NULL,
  MsgTime nvarchar NOT NULL,
  MsgText nvarchar NOT NULL,
  SenderCTI nvarchar NOT NULL,
  IsRead bit NOT NULL,
  SenderName nvarchar NOT NULL,
  FileName nvarchar NOT NULL,
  FileHash nvarchar NOT NULL,
  FileSize nvarchar NOT NULL,
  FileStatus int NOT NULL,
  RealFileSize nvarchar NOT NULL,
  PRIMARY KEY (Id, UserId)
);
CREATE TABLE IM_Rooms (
  Id nvarchar NOT NULL,
  UserId integer NOT NULL,
  Topic nvarchar NOT NULL,
  RoomType nvarchar NOT NULL,
  StarterSessionID nvarchar,
  RoomDate nvarchar NOT NULL,
  PRIMARY KEY (Id, UserId)
);
CREATE TABLE IM_Recipients (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  RoomID nvarchar NOT NULL,
  CTI nvarchar NOT NULL,
  FullName nvarchar,
  IsEnabled bit NOT NULL,
  UserId integer NOT NULL
);
CREATE TABLE IM_ChatStatuses (
  Id INTEGER PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE IM_Contacts (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  UserId integer NOT NULL,
  CTIUserID nvarchar NOT NULL,
  CTI nvarchar NOT NULL,
  ExtNum nvarchar NOT NULL,
  FirstName nvarchar,
  LastName nvarchar,
  FullName nvarchar,
  ImageHash nvarchar,
  ChatStatus int NOT NULL
);
CREATE TABLE IM_AddressBookEntries (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  AbID nvarchar NOT NULL,
  UserId integer NOT NULL,
  CTIUserID nvarchar NOT NULL,
  AbEntryID nvarchar NOT NULL,
  Company nvarchar,
  Name nvarchar,
  Surname nvarchar
);
CREATE TABLE IM_AddressBookEntryDetails (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  AbEntryID nvarchar NOT NULL,
  UserId integer NOT NULL,
  CTIUserID nvarchar NOT NULL,
  AbEntryDataID nvarchar,
  Data nvarchar,
  ShortNumber nvarchar,
  TypeID nvarchar,
  TypeLabel nvarchar NOT NULL
);
CREATE TABLE IM_AddressBooks (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  UserId integer NOT NULL,
  AbID nvarchar NOT NULL,
  AbName nvarchar NOT NULL,
  Hash nvarchar NOT NULL,
  CTIUserID nvarchar NOT NULL
);
CREATE TABLE IM_Preferences (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  UserId integer NOT NULL,
  PrefCode nvarchar NOT NULL,
  PrefValue nvarchar
);
CREATE TABLE IM_GlobalPreferences (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  PrefKey nvarchar NOT NULL,
  PrefValue nvarchar,
  HashKey nvarchar,
  IsGroup int NOT NULL,
  IsChecked int NOT NULL,
  Shortcut nvarchar
);
CREATE TABLE IM_OwnedPreferences (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Code nvarchar NOT NULL,
  Description nvarchar NOT NULL,
  IsSingle bit NOT NULL,
  ClientEnabled bit NOT NULL,
  CTIEnabled bit NOT NULL
);
CREATE TABLE IM_MissedCalls (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  UserId integer NOT NULL,
  CTIUserID nvarchar NOT NULL,
  CdrID int NOT NULL,
  IsShown bit NOT NULL,
  IsInternal bit NOT NULL,
  CallDate datetime NOT NULL,
  Duration nvarchar NOT NULL,
  IsBusy bit NOT NULL,
  IsForwarded bit NOT NULL,
  CallerID nvarchar NOT NULL,
  CalledID nvarchar NOT NULL,
  Notes nvarchar NOT NULL,
  CallType nvarchar NOT NULL
);
CREATE TABLE IM_TerminatedCalls (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  UserId integer NOT NULL,
  CTIUserID nvarchar NOT NULL,
  CdrID int NOT NULL,
  IsShown bit NOT NULL,
  IsInternal bit NOT NULL,
  CallDate datetime NOT NULL,
  Duration nvarchar NOT NULL,
  IsBusy bit NOT NULL,
  IsForwarded bit NOT NULL,
  CallerID nvarchar NOT NULL,
  CalledID nvarchar NOT NULL,
  Notes nvarchar NOT NULL,
  CallType nvarchar NOT NULL
);
INSERT INTO swCfgOpt (Grp, Name, Value) VALUES ('Appli', 'Version', '0009');
INSERT INTO swCfgOpt (Grp, Name, Value) VALUES ('Connection', 'Token', '');
INSERT INTO IM_OwnedPreferences (Code, Description, IsSingle, ClientEnabled, CTIEnabled) VALUES ('managed_number', 'Managed number', 1, 1, 0);
INSERT INTO IM_OwnedPreferences (Code, Description, IsSingle, ClientEnabled, CTIEnabled) VALUES ('managed_fax_number', 'Managed fax number', 1, 1, 0);
INSERT INTO IM_OwnedPreferences (Code, Description, IsSingle, ClientEnabled, CTIEnabled) VALUES ('x_size', 'Window width', 1, 1, 0);
INSERT INTO IM_OwnedPreferences (Code, Description, IsSingle, ClientEnabled, CTIEnabled) VALUES ('y_size', 'Window height', 1, 1, 0);
INSERT INTO IM_OwnedPreferences (Code, Description, IsSingle, ClientEnabled, CTIEnabled) VALUES ('preferred', 'Preferred contacts', 0, 1, 0);
