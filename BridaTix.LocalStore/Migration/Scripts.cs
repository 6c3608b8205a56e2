namespace BridaTix.LocalStore.Migration
{
    /// <summary>
    /// SQL run by Repository.CheckDatabaseVersion to bring an older local database up to the schema in Schema.sql.
    /// </summary>
    public static class Scripts
    {
        public static string SQL004_005_01_MissedCalls
        {
            get { return "ALTER TABLE IM_MissedCalls ADD COLUMN CTIUserID nvarchar NOT NULL DEFAULT '';"; }
        }

        public static string SQL005_006_01_MissedCalls
        {
            get { return "ALTER TABLE IM_MissedCalls ADD COLUMN IsInternal bit NOT NULL DEFAULT 0;"; }
        }

        public static string SQL005_006_02_TerminatedCalls
        {
            get
            {
                return "CREATE TABLE IM_TerminatedCalls (Id INTEGER PRIMARY KEY AUTOINCREMENT, UserId integer NOT NULL, CTIUserID nvarchar NOT NULL, " +
                       "CdrID int NOT NULL, IsShown bit NOT NULL, IsInternal bit NOT NULL, CallDate datetime NOT NULL, Duration nvarchar NOT NULL, " +
                       "IsBusy bit NOT NULL, IsForwarded bit NOT NULL, CallerID nvarchar NOT NULL, CalledID nvarchar NOT NULL, Notes nvarchar NOT NULL, CallType nvarchar NOT NULL);";
            }
        }

        // The owner's CTI user is copied into the rows already stored, so the joins on (UserId, CTIUserID) still find them.
        public static string SQL006_007_01_AddressBooks
        {
            get
            {
                return "ALTER TABLE IM_AddressBooks ADD COLUMN CTIUserID nvarchar NOT NULL DEFAULT '';" +
                       "UPDATE IM_AddressBooks SET CTIUserID = (SELECT u.CTIUserID FROM IM_Users u WHERE u.Id = IM_AddressBooks.UserId) WHERE UserId IN (SELECT Id FROM IM_Users);";
            }
        }

        public static string SQL007_008_01_Contacts
        {
            get
            {
                return "ALTER TABLE IM_Contacts ADD COLUMN CTIUserID nvarchar NOT NULL DEFAULT '';" +
                       "UPDATE IM_Contacts SET CTIUserID = (SELECT u.CTIUserID FROM IM_Users u WHERE u.Id = IM_Contacts.UserId) WHERE UserId IN (SELECT Id FROM IM_Users);";
            }
        }

        // Runs on every upgrade from 0008: it only fills missed calls still without a CTI user.
        public static string SQL008_009_01_MissedCalls
        {
            get { return "UPDATE IM_MissedCalls SET CTIUserID = (SELECT u.CTIUserID FROM IM_Users u WHERE u.Id = IM_MissedCalls.UserId) WHERE CTIUserID = '' AND UserId IN (SELECT Id FROM IM_Users);"; }
        }
    }
}
