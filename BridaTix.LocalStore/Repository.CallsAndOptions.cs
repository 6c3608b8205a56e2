/*
 * Stores and reads call history, admin options and preferences through the Entity Framework
 * container in the _db field, which points at a SQLite file. OpenDatabase must run first: it sets
 * _db, and when the file is missing it first copies in a template database, building that template
 * from an embedded script if needed. Many methods then call EnsureDBConnected to reopen the
 * connection before querying. Writes go through the private SaveChanges, which returns the number
 * of saved objects, or 0 when saving throws.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.EntityClient;
using BridaTix.LocalStore.Models;
using System.Data.Objects;
using BridaTix.Common;
using BridaTix.Common.Models;
using BridaTix.Common.ViewModels;
using System.Configuration;

namespace BridaTix.LocalStore
{
    /// <summary>
    /// Handles all CRUD operations
    /// </summary>
    public partial class Repository : IDisposable
    {
        /// <summary>
        /// Looks up the entry by user and CDR id. If there is none and forceInsert is false, it
        /// reuses the best unfetched match; if there is still none, it creates a new entry. When an
        /// entry with this CDR id already exists, nothing is changed. With forceInsert true, a new
        /// row is made whenever the CDR id is not yet stored.
        /// </summary>
        public void RegisterTerminatedCall(string osUser, CallHistoryItemViewModel callInfo, bool forceInsert)
        {
            EnsureDBConnected();

            TerminatedCall call = GetTerminatedCallEntry(osUser, callInfo.CdrID);

            if (call == null && !forceInsert)
            {
                // Sometimes a inserted call is not written
                call = GetTerminatedCallUnfetchedBestMatch(osUser, callInfo);

                if (call != null)
                {
                    // Only these fields are overwritten on a matched entry; its owner, busy,
                    // forwarded, shown and notes values are kept. Null or empty strings are stored
                    // as "".
                    call.CdrID = callInfo.CdrID;
                    call.CallDate = callInfo.CallDate;
                    call.IsInternal = callInfo.IsInternal;
                    call.CalledID = string.IsNullOrEmpty(callInfo.CalledID) ? "" : callInfo.CalledID;
                    call.CallerID = string.IsNullOrEmpty(callInfo.CallerID) ? "" : callInfo.CallerID;
                    call.Duration = string.IsNullOrEmpty(callInfo.CallDuration) ? "" : callInfo.CallDuration;
                    call.CallType = callInfo.CallType;

                    SaveChanges();
                }
            }

            // Register only unregistered newly seen terminated call
            if (call == null)
            {
                // user.CTIUserID is read directly, so this path needs a chat user to exist for
                // osUser.
                ChatUser user = GetCurrentChatUser(osUser);
                call = new TerminatedCall();

                call.Owner = user;
                call.CdrID = callInfo.CdrID;
                call.CTIUserID = user.CTIUserID;
                call.CallDate = callInfo.CallDate;
                call.IsInternal = callInfo.IsInternal;
                call.CalledID = string.IsNullOrEmpty(callInfo.CalledID) ? "" : callInfo.CalledID;
                call.CallerID = string.IsNullOrEmpty(callInfo.CallerID) ? "" : callInfo.CallerID;
                call.Duration = string.IsNullOrEmpty(callInfo.CallDuration) ? "" : callInfo.CallDuration;
                call.IsBusy = callInfo.IsBusy;
                call.IsForwarded = callInfo.IsForwarded;
                call.CallType = callInfo.CallType;
                call.IsShown = false;
                call.Notes = "";

                SaveChanges();
            }
        }

        /// <summary>
        /// Gets calls by CallType
        /// </summary>
        public List<CallHistoryItemViewModel> GetCalls(string osUser, CallListRequestFields request)
        {
            // Paging defaults to 200 rows per page and page 1 when the fields are empty.
            // Convert.ToInt32 throws on text that is not a number. For example, ResultsPerPage
            // "50" with StartFromPage "" gives pageSize 50 and page 1.
            var pageSize = string.IsNullOrEmpty(request.ResultsPerPage) ? 200 : Convert.ToInt32(request.ResultsPerPage);
            var page = string.IsNullOrEmpty(request.StartFromPage) ? 1 : Convert.ToInt32(request.StartFromPage);
            
            // An empty date gives null, which means no bound on that side. The dates only reach
            // the in/out query; missed calls are not filtered by date.
            DateTime? dateFrom = string.IsNullOrEmpty(request.DateFrom) ? new DateTime?() : DateUtility.DateFormatNumbersOnlyDate(request.DateFrom);
            DateTime? dateTo = string.IsNullOrEmpty(request.DateTo) ? new DateTime?() : DateUtility.DateFormatNumbersOnlyDate(request.DateTo);

            var list = new List<CallHistoryItemViewModel>();

            // Matching is exact and case-sensitive. Any other value, such as "Missed" or null,
            // returns an empty list.
            switch (request.CallType)
            {
                case "missed":
                    var missedCalls = GetMissedCallsEntries(osUser, false, pageSize, page);
                    foreach (MissedCall item in missedCalls)
                    {
                        CallHistoryItemViewModel callhistory = new CallHistoryItemViewModel(item);
                        list.Add(callhistory);
                    }

                    break;
                case "in":
                case "out":
                    var terminatedCalls = GetTerminatedCallsEntries(osUser, request.CallType, pageSize, page, dateFrom, dateTo);
                    foreach (TerminatedCall item in terminatedCalls)
                    {
                        CallHistoryItemViewModel callhistory = new CallHistoryItemViewModel(item);
                        list.Add(callhistory);
                    }

                    break;
            }

            return list;
        }

        /// <summary>
        /// Counts every stored call of the type, with no paging. The in/out count passes null
        /// dates, so it ignores any date range that GetCalls applied. An unknown type returns 0.
        /// </summary>
        public int GetCallsCount(string osUser, string callType)
        {
            EnsureDBConnected();
            int count = 0;
            switch (callType)
            {
                case "missed":
                    var missedCalls = GetMissedCallsQueryable(osUser, false);
                    count = missedCalls.Count();

                    break;
                case "in":
                case "out":
                    var terminatedCalls = GetTerminatedCallsQueryable(osUser, callType, null, null);
                    count = terminatedCalls.Count();

                    break;
            }

            return count;
        }

        /// <summary>
        /// Deletes the stored call, missed or terminated, that has this CDR id (the id the call list
        /// shows; 0 marks calls not yet fetched and matches none). True when a row was deleted.
        /// </summary>
        public bool DeleteCallById(long cdrID)
        {
            EnsureDBConnected();
            // The ToList call loads the matches before any row is deleted, so the query is not
            // enumerated while the context changes. Both tables are searched, so a CDR id found in
            // both loses both rows. The CdrID != 0 test keeps a cdrID of 0 from deleting unfetched
            // calls.
            foreach (var call in _db.MissedCalls.Where(c => c.CdrID == cdrID && c.CdrID != 0).ToList())
            {
                _db.DeleteObject(call);
            }
            foreach (var call in _db.TerminatedCalls.Where(c => c.CdrID == cdrID && c.CdrID != 0).ToList())
            {
                _db.DeleteObject(call);
            }
            // Also returns false when saving throws, because SaveChanges then returns 0.
            return SaveChanges() > 0;
        }

        public BridaTixContainer OpenDatabase(string location)
        {

            if (!File.Exists(location))
            {
                // The template sits in the sibling folder whose name has "Template" for "Data",
                // e.g. ...\Data\local.db -> ...\Template\local.db; it is built from the schema when missing.
                var dataFolder = Path.GetDirectoryName(location);
                // Replace swaps every "Data" in the folder name, so "MyData" also becomes
                // "MyTemplate".
                var templatefile = Path.Combine(Path.GetDirectoryName(dataFolder), Path.GetFileName(dataFolder).Replace("Data", "Template"), Path.GetFileName(location));
                if (!File.Exists(templatefile))
                {
                    CreateTemplate(templatefile);
                }

                // Create data directory if not exist
                if (!Directory.Exists(Path.GetDirectoryName(location)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(location));
                }
                // Copies without overwrite; the File.Exists check above ensures the target is
                // absent.
                File.Copy(templatefile, location);
            }

            // The metadata and provider settings come from the "BridaTixContainer" config entry;
            // only the provider's data source is replaced with location.
            string connString = ConfigurationManager.ConnectionStrings["BridaTixContainer"].ConnectionString;

            // Init the sqlbuilder with the full EF connectionstring as input
            EntityConnectionStringBuilder sqlbuilder = new EntityConnectionStringBuilder(connString);

            sqlbuilder.ProviderConnectionString = String.Format("data source={0}", location);

            string connectionstr = sqlbuilder.ConnectionString;

            // Every other method in the class works on this context, so it must be set before they
            // are called.
            _db = new BridaTixContainer(connectionstr);

            return _db;

        }

        /// <summary>
        /// Writes a new database file holding the schema and seed rows of the embedded Schema.sql.
        /// </summary>
        private static void CreateTemplate(string templatefile)
        {
            // Taking the full path first lets a relative template path work. CreateDirectory does
            // nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(templatefile)));
            // The whole Schema.sql resource is sent as a single command text, so every table and
            // seed row is created on one connection.
            using (var schema = new StreamReader(typeof(Repository).Assembly.GetManifestResourceStream("Schema.sql")))
            using (var conn = new SQLiteConnection(String.Format("data source={0}", templatefile)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = schema.ReadToEnd();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void CloseDatabase()
        {

            // Only closes the connection and keeps _db. A later EnsureDBConnected reopens it.
            _db.Connection.Close();
        }

        private void EnsureDBConnected()
        {
            if (_db.Connection.State != ConnectionState.Open)
            {
                _db.Connection.Open();
            }
        }

        /// <summary>
        /// Catching every exception means callers cannot tell a failed save from one with no
        /// pending changes; both give 0.
        /// </summary>
        private int SaveChanges()
        {
            try
            {
                EnsureDBConnected();

                return _db.SaveChanges();

            }
            catch (Exception)
            {
                return 0;
            }
        }


        #region "Admin Configuration"

        /// <summary>
        /// Maps option Name to Value for one group, or returns an empty dictionary when the group
        /// has no rows. Add throws if two rows in the group share a Name.
        /// </summary>
        public Dictionary<string, string> GetOptions(string adminGroup)
        {
            EnsureDBConnected();

            var query = from o in _db.AdminOptions
                     where o.Grp == adminGroup
                     select new { Code = o.Name, Value = o.Value };

            var list = query.ToList();

            Dictionary<string, string> options = new Dictionary<string, string>();
            foreach (var item in list)
            {
                options.Add(item.Code, item.Value);
            }

            return options;
        }

        /// <summary>
        /// Updates only rows that already exist for the group. Keys with no matching row are
        /// ignored, not inserted.
        /// </summary>
        public void SaveOptions(string adminGroup, Dictionary<string, string> options)
        {
            EnsureDBConnected();
            var query = _db.AdminOptions
            .Where(o => o.Grp == adminGroup && options.Keys.Contains(o.Name));

            var selectedOptions = query.ToList<AdminOption>();

            foreach (AdminOption dbopt in selectedOptions)
            {
                dbopt.Value = options[dbopt.Name];
            }

            SaveChanges();
        }

        /// <summary>
        /// Rewrites every Connection option with its current value plus the new token. If no Token
        /// row exists, the indexer adds the key to the dictionary only, and SaveOptions then stores
        /// nothing.
        /// </summary>
        public void UpdateClientToken(string token)
        {
            Dictionary<string, string> options = GetOptions("Connection");

            options["Token"] = token;

            SaveOptions("Connection", options);
        }

        public string GetClientToken()
        {
            Dictionary<string, string> options = GetOptions("Connection");

            // Throws KeyNotFoundException when the Connection group has no Token row.
            return options["Token"];
        }

        public bool SaveFollowMeNumber(string osUser, string followMe)
        {
            EnsureDBConnected();

            // Returns false when no chat user is found or the save fails. A true result counts all
            // pending changes in the context, not only this one.
            ChatUser user = GetUserFromOSUser(osUser) as ChatUser;
            if (user != null)
                user.FollowMe = followMe;

            int saved = SaveChanges();
            return saved > 0;

        }


        #endregion

        #region "Local Preferences "


        /// <summary>
        /// Reading has a side effect: a missing preference is inserted with defaultValue ("" unless
        /// given) and then returned.
        /// </summary>
        public LocalPreference GetLocalPreference(string osUser, string code, string defaultValue = "")
        {
            EnsureDBConnected();
            LocalPreference pref = FindLocalPreference(osUser, code);

            if (pref == null)
            {
                // Default return the default value
                pref = SaveLocalPreference(osUser, code, defaultValue);
            }

            return pref;
        }

        /// <summary>
        /// Matches through the owning user's SOUser. If there are duplicate codes, the first row
        /// returned wins.
        /// </summary>
        private LocalPreference FindLocalPreference(string osUser, string code)
        {
            var query = from c in _db.LocalPreferences
                     join u in _db.ChatUsers on c.UserId equals u.Id
                     where u.SOUser == osUser && c.PrefCode == code
                     select c;

            return query.FirstOrDefault();
        }


        /// <summary>
        /// Upserts by user and key. An unknown osUser leaves user null, and a new preference is
        /// then added with no owner. The returned object carries the new value even if the save
        /// failed.
        /// </summary>
        public LocalPreference SaveLocalPreference(string osUser, string key, string value)
        {
            var query = from u in _db.ChatUsers
                     where u.SOUser == osUser
                     select u;

            ChatUser user = query.FirstOrDefault();

            LocalPreference pref = FindLocalPreference(osUser, key);

            if (pref == null)
            {
                pref = new LocalPreference();
                pref.Owner = user;
                pref.PrefCode = key;

                _db.AddToLocalPreferences(pref);
            }

            pref.PrefValue = value;


            SaveChanges();

            return pref;
        }
        #endregion

        #region "Global Preferences"

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so isChild picks rows with IsGroup 0 and otherwise
        /// rows with IsGroup 1. onlyNotChecked adds IsChecked 0, and an empty prefValue drops the
        /// value filter. For example, ("k", false, true) returns the first row with key "k",
        /// IsGroup 1 and IsChecked 0, whatever its value.
        /// </summary>
        public GlobalPreferenceViewModel GetGlobalPreference(string prefKey, bool isChild, bool onlyNotChecked, string prefValue = "")
        {
            var query = from p in _db.GlobalPreferences
                     where p.PrefKey == prefKey && (isChild && p.IsGroup == 0 || !isChild && p.IsGroup == 1) && (!onlyNotChecked || p.IsChecked == 0)
                     && (string.IsNullOrEmpty(prefValue) || p.PrefValue == prefValue)
                     select p;

            GlobalPreferenceViewModel item = null;
            var preference = query.FirstOrDefault();
            if (preference != null)
            {
                item = new GlobalPreferenceViewModel();
                item.PrefKey = preference.PrefKey;
                item.HashKey = preference.HashKey;
                item.PrefValue = preference.PrefValue;
                // Only a stored 1 maps to true; any other number reads as unchecked. The method
                // returns null when no row matches.
                item.IsChecked = preference.IsChecked == 1;
            }

            return item;
        }

        #endregion
    }
}
