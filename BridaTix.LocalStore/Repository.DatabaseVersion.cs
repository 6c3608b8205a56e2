using System;
using System.Linq;
using BridaTix.LocalStore.Models;
using BridaTix.Common.JSON;
using System.Data.EntityClient;
using System.Data.Common;
using System.Data;
using System.Data.SQLite;
using BridaTix.LocalStore.Migration;

namespace BridaTix.LocalStore
{
    /// <summary>
    /// gets the local BridaTix database
    /// </summary>
    public partial class Repository : IDisposable
    {
        //------------------------- Address Book -------------------------

        /// <summary>
        /// Inserts, or update the address book passed
        /// </summary>
        /// <param name="osUser"></param>
        /// <param name="addressBook"></param>
        /// <returns></returns>
        public IAddressBook SaveAddressBook(string osUser, JSONAPIAbName addressBook)
        {
            this.EnsureDBConnected();

            // Is the addressbook found on database?
            var qAbook = _db.AddressBooks
                .Join(_db.ChatUsers, c => new { c.UserId, c.CTIUserID }, u => new { UserId = u.Id, CTIUserID = u.CTIUserID }, (c, u) => new { c, u })
                .Where(h => h.u.SOUser == osUser && h.c.AbID == addressBook.AbId)
                .Select(h => h.c);

            // Matches on osUser through ChatUsers joined on both UserId and CTIUserID, so a book
            // with the same AbID owned by another OS user is not found here and is inserted as a
            // new row.
            bool abFound = qAbook.Any();

            // Current user
            var currentChatUser = GetCurrentChatUser(osUser);


            if (abFound)
            {
                // This is a second query on top of Any(). The null check guards against the row
                // disappearing in between; in that case execution falls through to the insert.
                var abook = qAbook.FirstOrDefault();

                if (abook != null)
                {
                    // The flag is set only when the hash differs by exact ordinal-culture
                    // comparison, so callers can skip reloading unchanged books. Compute it before
                    // the hash is overwritten below.
                    abook.IsChanged = !String.Equals(abook.Hash, addressBook.Hash, StringComparison.InvariantCulture);
                    abook.AbName = addressBook.AbName;
                    abook.Hash = addressBook.Hash;

                    this.SaveChanges();

                    return abook;
                }
            }

            // Not foud, insert a new address book
            var newAddressBook = new AddressBook();
            // Attached to the context before its fields are set. Nothing is written until
            // SaveChanges.
            this._db.AddToAddressBooks(newAddressBook);
            newAddressBook.AbID = addressBook.AbId;
            // A null or empty name is stored as "".
            newAddressBook.AbName = !String.IsNullOrEmpty(addressBook.AbName) ? addressBook.AbName : "";
            newAddressBook.Hash = addressBook.Hash;
            newAddressBook.Owner = currentChatUser;
            // Copies the owner's CTIUserID so the join in the lookup above finds this row next
            // time. This throws if GetCurrentChatUser returned null.
            newAddressBook.CTIUserID = currentChatUser.CTIUserID; // ANOMALIA C
            // A new book always counts as changed.
            newAddressBook.IsChanged = true;

            this.SaveChanges();

            return newAddressBook;
        }

        /// <summary>
        /// Purges all the contents of the address book
        /// </summary>
        /// <returns></returns>
        public bool PurgeAddressBook(string osUser, IAddressBook abook)
        {
            this.EnsureDBConnected();

            // Details are deleted before their entry so that both are removed in the one
            // SaveChanges below.
            var list = this.GetAddressBookEntries(osUser, abook.AbID);

            foreach (var en in list)
            {
                var det_list = GetAddressBookEntryDetails(osUser, en.AbEntryID);
                foreach (var det in det_list)
                {
                    this._db.DeleteObject(det);
                }

                this._db.DeleteObject(en);
            }

            var res = SaveChanges();

            // Returns false when the book had no entries, because SaveChanges then affects zero
            // rows.
            return (res > 0 ? true : false);
        }

        //------------------------- DATABASE VERSION -------------------------
        /// <summary>
        /// Retunrs the local database version
        /// </summary>
        /// <returns></returns>
        private String GetCurrentDatabaseVersion()
        {
            var admin_opt = this.GetOptions("Appli");

            // Returns "" when the Appli group has no Version option. CheckDatabaseVersion treats
            // "" as "0000".
            if (admin_opt.ContainsKey("Version"))
            {
                return admin_opt["Version"];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Saves the local database version
        /// </summary>
        /// <param name="newDatabaseVersion"></param>
        /// <returns></returns>
        public String SaveDatabaseVersion(String newDatabaseVersion)
        {
            int res = 0;

            this.EnsureDBConnected();

            // Only updates an existing row and never inserts one. With no row, res stays 0 and
            // null is returned.
            var q_row = _db.AdminOptions.Where(o => o.Grp == "Appli" && o.Name == "Version").FirstOrDefault();

            if (q_row != null)
            {
                q_row.Value = newDatabaseVersion;

                res = this.SaveChanges();
            }

            return (res != 0) ? newDatabaseVersion : null;
        }



        /// <summary>
        /// Controllo di aggiornamento del database
        /// 
        /// 
        /// IMPORTANTE!!!!
        /// All'aggiuta di un numero di release maggiore aumentare LOCALDB_TARGET_VERSION
        /// </summary>
        public void CheckDatabaseVersion()
        {
            /*
                1) la versione corrente del DB è nella tabella swCfgOpt, gruppo Appli, parametro Version
                2) se serve, è possibile aggiornare il database (fare questo in backandgr serve anche
                   a fare l'upgrade lato MCD)
                3) al termine aggiornare la versione nel db 
             */
            string localDatabaseVersion = this.GetCurrentDatabaseVersion();

            // Runs while the stored version sorts below LOCALDB_TARGET_VERSION by ordinal string
            // comparison, which only orders correctly for fixed-width four-digit strings. A stored
            // value containing a dot is never a case label, so the default branch sends it to
            // "0000" and the whole chain is replayed.
            while (String.Compare(localDatabaseVersion, LOCALDB_TARGET_VERSION, StringComparison.InvariantCulture) < 0 || localDatabaseVersion.Contains("."))
            {
                string previousVersion = localDatabaseVersion;

                switch (localDatabaseVersion)
                {
                    case "0000":
                        localDatabaseVersion = this.UpdateFrom0000To0001(localDatabaseVersion);
                        break;
                    case "0001":
                        localDatabaseVersion = this.UpdateFrom0001To0002(localDatabaseVersion);
                        break;
                    case "0002":
                        localDatabaseVersion = this.UpdateFrom0002To0003(localDatabaseVersion);
                        break;
                    case "0003":
                        localDatabaseVersion = this.UpdateFrom0003To0004(localDatabaseVersion);
                        break;
                    case "0004":
                        localDatabaseVersion = this.UpdateFrom0004To0005(localDatabaseVersion);
                        break;
                    case "0005":
                        localDatabaseVersion = this.UpdateFrom0005To0006(localDatabaseVersion);
                        break;
                    case "0006":
                        localDatabaseVersion = this.UpdateFrom0006To0007(localDatabaseVersion);
                        break;
                    case "0007":
                        localDatabaseVersion = this.UpdateFrom0007To0008(localDatabaseVersion);
                        break;
                    case "0008":
                        localDatabaseVersion = this.UpdateFrom0008To0009(localDatabaseVersion);
                        break;
                    default:
                        // An empty string (no Version option) or any unknown value restarts from
                        // "0000". This is only safe because each step checks the schema before
                        // changing it.
                        localDatabaseVersion = "0000";
                        break;
                }

                // Versione non salvata (db locale non creato): evita il loop infinito
                if (localDatabaseVersion == previousVersion)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Aggiorna il database locale per correggere la tabella di log dei messaggi con le nuove colonne
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0000To0001(String currentVersion)
        {
            if (!this.TableColumnExists("IM_Messages", "FileStatus"))
            {
                this.ExecuteCommand("ALTER TABLE IM_Messages ADD COLUMN FileStatus INT NOT NULL DEFAULT 0;");
            }

            // SaveDatabaseVersion returns null when nothing was saved, so the old version is kept
            // and the caller's loop stops instead of advancing.
            return this.SaveDatabaseVersion("0001") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale per correggere la tabella di log dei messaggi con le nuove colonne
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0001To0002(String currentVersion)
        {
            // RealFileSize 
            if (!this.TableColumnExists("IM_Messages", "RealFileSize"))
            {
                this.ExecuteCommand("ALTER TABLE IM_Messages ADD COLUMN RealFileSize VARCHAR(20) NOT NULL DEFAULT '';");
            }

            // Runs on every pass through this step, not just after the column is added. It only
            // copies into rows still holding the '' default, so running it again changes nothing.
            this.ExecuteCommand("UPDATE IM_Messages SET RealFileSize = FileSize WHERE RealFileSize = '' AND FileSize <> '';");

            return this.SaveDatabaseVersion("0002") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale 
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0002To0003(String currentVersion)
        {
            // pippo
            if (!this.TableExists("pippo"))
            {
                this.ExecuteCommand("CREATE TABLE IF NOT EXISTS pippo (nome VARCHAR(10) NOT NULL DEFAULT (''));");
            }

            return this.SaveDatabaseVersion("0003") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale 
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0003To0004(String currentVersion)
        {
            // drop pippo
            if (this.TableExists("pippo"))
            {
                this.ExecuteCommand("DROP TABLE IF EXISTS pippo;");
            }

            return this.SaveDatabaseVersion("0004") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale 
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0004To0005(String currentVersion)
        {
            // Campo CTIUserID per missedcall
            if (!this.TableColumnExists("IM_MissedCalls", "CTIUserID"))
            {
                string command = Scripts.SQL004_005_01_MissedCalls;
                this.ExecuteCommand(command);
            }

            return this.SaveDatabaseVersion("0005") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale 
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0005To0006(String currentVersion)
        {
            // Campo IsInternal per missedcall
            if (!this.TableColumnExists("IM_MissedCalls", "IsInternal"))
            {
                string command = Scripts.SQL005_006_01_MissedCalls;
                this.ExecuteCommand(command);
            }
            // Compare la tabella IM_TerminatedCalls
            if (!this.TableExists("IM_TerminatedCalls"))
            {
                string command = Scripts.SQL005_006_02_TerminatedCalls;
                this.ExecuteCommand(command);
            }

            return this.SaveDatabaseVersion("0006") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale per correggere la tabella IM_AddressBooks
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0006To0007(String currentVersion)
        {
            // ANOMALIA C:AB Fisica condivisa e consultazione remota
            if (!this.TableColumnExists("IM_AddressBooks", "CTIUserID"))
            {
                // ANOMALIA C - Modifica database + Wizard Database: Addressbook

                string command = Scripts.SQL006_007_01_AddressBooks;
                this.ExecuteCommand(command);
            }

            return this.SaveDatabaseVersion("0007") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale per correggere la tabella IM_Contacts
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0007To0008(String currentVersion)
        {
            // ANOMALIA C:AB Fisica condivisa e consultazione remota
            if (!this.TableColumnExists("IM_Contacts", "CTIUserID"))
            {
                // ANOMALIA C - Modifica database + Wizard Database: Contacts

                string command = Scripts.SQL007_008_01_Contacts;
                this.ExecuteCommand(command);
            }

            return this.SaveDatabaseVersion("0008") ?? currentVersion;
        }

        /// <summary>
        /// Aggiorna il database locale 
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private String UpdateFrom0008To0009(String currentVersion)
        {
            //SQL008_009_01_MissedCalls
            {
                // This script runs with no existence check, unlike the earlier steps, so the step
                // has no guard of its own if it is replayed.
                string command = Scripts.SQL008_009_01_MissedCalls;
                this.ExecuteCommand(command);
            }

            // Saves the target constant, not the literal "0009". Raising LOCALDB_TARGET_VERSION
            // without adding a new step makes this step jump straight to the new target.
            return this.SaveDatabaseVersion(Repository.LOCALDB_TARGET_VERSION) ?? currentVersion;
        }

        /// <summary>
        /// Esegue il comando SQL passato
        /// </summary>
        /// <param name="command"></param>
        protected void ExecuteCommand(String command)
        {
            // All schema helpers go around Entity Framework to the raw SQLite connection. When the
            // store connection is not SQLite they do nothing, or report false.
            DbConnection storeConnection = ((EntityConnection)(this._db.Connection)).StoreConnection;
            SQLiteConnection sqlite_conn = storeConnection as SQLiteConnection;

            // A null, empty or whitespace-only command is silently skipped.
            string sql_script = String.IsNullOrEmpty(command) ? "" : command.Trim();

            if (sqlite_conn != null && !String.IsNullOrEmpty(sql_script))
            {
                // Opens the store connection if needed and leaves it open for later Entity
                // Framework use.
                if (sqlite_conn.State != ConnectionState.Open)
                {
                    sqlite_conn.Open();
                }

                var db_cmd = sqlite_conn.CreateCommand();
                db_cmd.CommandText = sql_script;
                db_cmd.ExecuteNonQuery();
            }
        }

        // Returns true if the table exists
        private bool TableExists(string tableName)
        {
            DbConnection storeConnection = ((EntityConnection)(this._db.Connection)).StoreConnection;
            SQLiteConnection sqlite_conn = storeConnection as SQLiteConnection;

            if (sqlite_conn != null)
            {
                if (sqlite_conn.State != ConnectionState.Open)
                {
                    sqlite_conn.Open();
                }

                var db_cmd = sqlite_conn.CreateCommand();
                db_cmd.CommandType = CommandType.Text;
                db_cmd.CommandText = "SELECT count(*) as tot FROM sqlite_master WHERE type='table' AND name=@name;";
                db_cmd.Parameters.AddWithValue("@name", tableName ?? "");

                var count = db_cmd.ExecuteScalar();

                // sqlite_master holds one row per name and type, so the count is 0 or 1.
                return (Convert.ToInt64(count) == 1);
            }

            // Not found
            return false;
        }

        // Returns true if the table column exists
        private bool TableColumnExists(string tableName, string columnName)
        {
            DbConnection storeConnection = ((EntityConnection)(this._db.Connection)).StoreConnection;
            SQLiteConnection sqlite_conn = storeConnection as SQLiteConnection;

            if (sqlite_conn != null)
            {
                if (sqlite_conn.State != ConnectionState.Open)
                {
                    sqlite_conn.Open();
                }

                var db_cmd = sqlite_conn.CreateCommand();
                db_cmd.CommandType = CommandType.Text;
                db_cmd.CommandText = String.Format("PRAGMA table_info('{0}');", (tableName ?? "").Replace("'", "''"));

                // Disposed on return: a reader left open keeps the tables locked against a later DROP.
                using (var reader = db_cmd.ExecuteReader())
                {
                    var ordinal = reader.GetOrdinal("Name");
                    while (reader.Read())
                    {
                        // Column names are compared case-sensitively, although SQLite column names are
                        // case-insensitive. A differently cased column reads as missing.
                        if (reader.GetString(ordinal).Equals(columnName))
                        {
                            return true;
                        }
                    }
                }
            }

            // Not found
            return false;
        }

        /// <summary>
        /// Returns true if index exists
        /// </summary>
        /// <param name="indexName"></param>
        /// <returns></returns>
        private bool IndexExists(string indexName)
        {
            DbConnection storeConnection = ((EntityConnection)(this._db.Connection)).StoreConnection;
            SQLiteConnection sqlite_conn = storeConnection as SQLiteConnection;

            if (sqlite_conn != null)
            {
                if (sqlite_conn.State != ConnectionState.Open)
                {
                    sqlite_conn.Open();
                }

                var db_cmd = sqlite_conn.CreateCommand();
                db_cmd.CommandType = CommandType.Text;
                db_cmd.CommandText = "SELECT count(*) as tot FROM sqlite_master WHERE type='index' AND name=@name;";
                db_cmd.Parameters.AddWithValue("@name", indexName ?? "");

                var count = db_cmd.ExecuteScalar();

                return (Convert.ToInt64(count) == 1);
            }

            // Not found
            return false;
        }

        /// <summary>
        /// Returns true if columnName is referenced by indexName
        /// </summary>
        /// <param name="indexName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private bool IndexColumnExists(string indexName, string columnName)
        {
            DbConnection storeConnection = ((EntityConnection)(this._db.Connection)).StoreConnection;
            SQLiteConnection sqlite_conn = storeConnection as SQLiteConnection;

            if (sqlite_conn != null)
            {
                if (sqlite_conn.State != ConnectionState.Open)
                {
                    sqlite_conn.Open();
                }

                var db_cmd = sqlite_conn.CreateCommand();
                db_cmd.CommandType = CommandType.Text;
                db_cmd.CommandText = String.Format("PRAGMA index_info('{0}');", (indexName ?? "").Replace("'", "''"));

                using (var reader = db_cmd.ExecuteReader())
                {
                    var ordinal = reader.GetOrdinal("Name");
                    while (reader.Read())
                    {
                        if (reader.GetString(ordinal).Equals(columnName))
                        {
                            return true;
                        }
                    }
                }
            }

            // not found
            return false;
        }


        /// <summary>
        /// Retrieves an ChatRoom searching it by roomID and corresponding to the logged CTIUserID
        /// </summary>
        /// <param name="osUser"></param>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public ChatRoom GetChatRoom(string osUser, string ownerCTI, string roomID)
        {
            this.EnsureDBConnected();

            // Problema S: Appuntamento Personale. Qui cerco le ChatRoom in base all'owner e non all'osUser
            return (_db.ChatRooms
                .Join(_db.ChatUsers, r => r.UserId, u => u.Id, (r, u) => new { r, u })
                .Where(h => h.r.Id == roomID && h.u.CTIUserID == ownerCTI)
                .Select(h => h.r)).FirstOrDefault();
        }

    }
}
