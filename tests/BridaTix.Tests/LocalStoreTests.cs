/*
 * Exercises the SQLite-backed Repository end to end: each test gets a fresh temp folder, and the
 * Store property opens it on first use through LocalStoreHost.Open. Open registers a resource
 * resolver so the EDM schemas load, then opens the data file and runs the version check before any
 * test call. The tests cover users, chat rooms and messages, missed and terminated calls with
 * paging, address books, and local and global preferences. Each test writes through the repository
 * and reads the result back, sometimes after reopening the file. Dispose closes the store before
 * deleting the folder, and it ignores an IOException from the delete so cleanup never fails a
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore;
using BridaTix.LocalStore.Models;
using Xunit;

namespace BridaTix.Tests
{
    /// <summary>
    /// Opens a local store in a new temp folder for a test. Mono's System.Data.Entity lacks the EDM
    /// schema resources, so they are taken from the EntityFramework 6 package, which embeds the same ones.
    /// </summary>
    public static class LocalStoreHost
    {
        /// <summary>
        /// Static, so it is shared by every test in the process; once it is non-null, the resolver
        /// below is already registered.
        /// </summary>
        static Assembly _schemaDonor;

        /// <summary>Needed once before the first store is opened in a test (Open calls it).</summary>
        public static void LoadEdmSchemas()
        {
            // This guard makes repeated calls cheap and stops each Open from adding another
            // ResourceResolve handler.
            if (_schemaDonor != null)
                return;
            // The assembly is loaded from the test output directory, so EntityFramework.dll must
            // be copied next to the test binaries.
            _schemaDonor = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EntityFramework.dll"));
            // Only resource names under System.Data.Resources. are answered from the loaded
            // assembly. Returning null for any other name leaves the runtime's normal lookup
            // failure in place.
            AppDomain.CurrentDomain.ResourceResolve += (s, e) => e.Name.StartsWith("System.Data.Resources.") ? _schemaDonor : null;
        }

        /// <summary>The data file is &lt;folder&gt;/Data/local.db; its template goes to &lt;folder&gt;/Template/local.db.</summary>
        public static Repository Open(string folder)
        {
            // The schemas must be resolvable before OpenDatabase builds the model.
            LoadEdmSchemas();
            var store = new Repository();
            store.OpenDatabase(Path.Combine(folder, "Data", "local.db"));
            // This brings a fresh or old file up to the latest schema; the first test expects the
            // version option to read "0009" afterwards.
            store.CheckDatabaseVersion();
            return store;
        }
    }

    /// <summary>No served package has an arm64 SQLite.Interop.dll, so there the store's tests are skipped.</summary>
    public sealed class StoreFactAttribute : FactAttribute
    {
        public StoreFactAttribute()
        {
            // Skip is set in the constructor, so on arm64 every [StoreFact] test is reported as
            // skipped instead of failing when the native library loads.
            if (RuntimeInformation.ProcessArchitecture == Architecture.Arm64)
                Skip = "no SQLite.Interop.dll for arm64 in the served System.Data.SQLite.Core package: the local store cannot load here";
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder and store, and
    /// Dispose runs after each one.
    /// </summary>
    public class LocalStoreTests : IDisposable
    {
        /// <summary>
        /// Every per-user row is keyed by this OS account name; the store derives FullName from the
        /// part after the backslash.
        /// </summary>
        const string OsUser = @"OFFICE\anna";
        // "Data" in the folder name too: only the data file's own folder is swapped for Template.
        readonly string _folder = Path.Combine(Path.GetTempPath(), "BridaTixData" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Null until Store is first read; RemembersTheUserAcrossReopening replaces it with a
        /// reopened store.
        /// </summary>
        Repository _store;

        /// <summary>
        /// Lazy open: a test that never touches Store creates no database file.
        /// </summary>
        Repository Store => _store ?? (_store = LocalStoreHost.Open(_folder));

        public void Dispose()
        {
            // Null-conditional because a test may end without opening the store.
            _store?.Dispose();
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        [StoreFact]
        public void NewStoreIsCopiedFromTheTemplateAndUpgradedToTheLatestVersion()
        {
            // Right after the first open, the version option is "0009", the template copy exists
            // under Template, and the client token is an empty string rather than null.
            Assert.Equal("0009", Store.GetOptions("Appli")["Version"]);
            Assert.True(File.Exists(Path.Combine(_folder, "Template", "local.db")));
            Assert.Equal("", Store.GetClientToken());

            // A database left at the first version runs the whole upgrade chain.
            Store.SaveDatabaseVersion("0000");
            // After the stored version is forced back to "0000", the same check must climb the
            // whole chain back to "0009".
            Store.CheckDatabaseVersion();
            Assert.Equal("0009", Store.GetOptions("Appli")["Version"]);
        }

        [StoreFact]
        public void RemembersTheUserAcrossReopening()
        {
            Assert.NotNull(Store.InsertUser(OsUser, "1001", "secret", true));
            Store.SaveSelectedExtension(OsUser, "pbx1", "201");
            // Disposing and reopening proves the data was written to the file and is not merely
            // held by the open context.
            _store.Dispose();
            _store = LocalStoreHost.Open(_folder);

            var user = (ChatUser)Store.GetUserFromOSUser(OsUser);
            // The expected values, in order, are the CTI user ID, the password kept because
            // rememberMe was true, the name after the backslash, and the extension saved on the
            // line above.
            Assert.Equal(new[] { "1001", "secret", "anna", "201" }, new[] { user.CTIUserID, user.Pwd, user.FullName, user.ExtNum });
            Assert.True(user.RememberMe);
            // An OS user with no row yields null rather than an exception.
            Assert.Null(Store.GetUserFromOSUser(@"OFFICE\other"));

            // A null pbxID keeps the stored one; a login without "remember me" keeps no password.
            Store.SaveSelectedExtension(OsUser, null, "202");
            // Inserting an existing user again with rememberMe false updates the row and clears
            // the password to an empty string.
            Store.InsertUser(OsUser, "1001", "secret", false);
            user = (ChatUser)Store.GetUserFromOSUser(OsUser);
            Assert.Equal(new[] { "pbx1", "202", "" }, new[] { user.PbxID, user.ExtNum, user.Pwd });
        }

        [StoreFact]
        public void StoresAndReadsARoomsMessages()
        {
            Store.InsertUser(OsUser, "1001", "", false);
            // A user row must exist first, because rooms are keyed by both the OS user and the CTI
            // user ID.
            Assert.True(Store.InsertChatRoom(OsUser, "1001", new JSONRoomInfo { Id = "r1", RoomType = "private", Topic = "" }, "s1"));
            Assert.True(Store.EnsureRecipientExists(OsUser, "1001", "r1", "1002", "Bruno"));
            var message = new JSONMessage { RoomID = "r1", MessageID = "m1", MessageText = "hello", MessageTime = "20260101100000", SenderCTI = "1002", MessageStatus = "1" };
            Assert.True(Store.StoreMessage(OsUser, "1001", message, false));
            // StoreMessage reports whether a row was added, so a second call with the same
            // MessageID returns false.
            Assert.False(Store.StoreMessage(OsUser, "1001", message, false));
            Store.StoreMessage(OsUser, "1001", new JSONMessage { RoomID = "r1", MessageID = "m2", MessageText = "later", MessageTime = "20260101110000" }, true);

            var read = Store.GetMessages(OsUser, "1001", "r1", "20260101103000");
            Assert.Equal("later", read.Single().MsgText);
            Assert.Equal(2, Store.GetMessages(OsUser, "1001", "r1").Count);
            Assert.Equal("Bruno", Store.GetRoomRecipients(OsUser, "1001", "r1").Single().FullName);
            Assert.Equal("s1", Store.GetChatRoom(OsUser, "1001", "r1").StarterSessionID);
        }

        [StoreFact]
        public void AnotherCtiUserLoggingInOnTheMachineFindsNoRoomOfThePreviousOne()
        {
            Store.InsertUser(OsUser, "1001", "", false);
            Store.InsertChatRoom(OsUser, "1001", new JSONRoomInfo { Id = "r1", RoomType = "private", Topic = "" }, "s1");
            Store.StoreMessage(OsUser, "1001", new JSONMessage { RoomID = "r1", MessageID = "m1", MessageText = "hello", MessageTime = "20260101100000" }, false);

            // The same OS user now logs in under a different CTI ID; rooms and messages are scoped
            // per CTI user, so none of the previous ones are visible.
            Store.InsertUser(OsUser, "1002", "", false);
            Assert.Empty(Store.GetMessages(OsUser, "1002", "r1"));
            Assert.Null(Store.GetChatRoom(OsUser, "1002", "r1"));
        }

        [StoreFact]
        public void RegistersMissedAndTerminatedCallsAndReadsThemPaged()
        {
            Store.InsertUser(OsUser, "1001", "", false);
            // Worked data: missed calls with CdrID 1 to 3 from callers 301 to 303, and incoming
            // terminated calls with CdrID 11 to 13, one per day.
            for (int i = 1; i <= 3; i++)
            {
                Store.RegisterMissedCall(OsUser, new CallHistoryItemViewModel { CdrID = i, CallDate = new DateTime(2026, 1, i), CallerID = "30" + i }, false);
                Store.RegisterTerminatedCall(OsUser, new CallHistoryItemViewModel { CdrID = 10 + i, CallDate = new DateTime(2026, 1, i), CallerID = "40" + i, CalledID = "1001", CallType = "in" }, false);
            }
            // A call seen before its CDR (CdrID 0) is completed by the CDR that matches it.
            Store.RegisterTerminatedCall(OsUser, new CallHistoryItemViewModel { CallDate = new DateTime(2026, 1, 5), CallerID = "1001", CalledID = "500", CallType = "out" }, false);
            Store.RegisterTerminatedCall(OsUser, new CallHistoryItemViewModel { CdrID = 20, CallDate = new DateTime(2026, 1, 5), CallerID = "1001", CalledID = "500", CallType = "out" }, false);

            Assert.Equal(3, Store.GetMissedCallsCount(OsUser));
            // Missed call 2 still counts as new because ResetMissedCalls has not run yet.
            Assert.True(Store.IsMissedCallNew(OsUser, 2));
            // Paging example: 3 missed calls at 2 per page leave one row on page 2. That row is
            // caller 301, the oldest call, so calls are ordered newest first.
            var page2 = Store.GetCalls(OsUser, new CallListRequestFields { CallType = "missed", ResultsPerPage = "2", StartFromPage = "2" });
            Assert.Equal("301", page2.Single().CallerID);
            var incoming = Store.GetCalls(OsUser, new CallListRequestFields { CallType = "in", ResultsPerPage = "2", StartFromPage = "1" });
            // Page 1 of the incoming calls is CdrID 13 then 12, again newest first.
            Assert.Equal(new[] { 13, 12 }, incoming.Select(c => c.CdrID));
            Assert.Equal(3, Store.GetCallsCount(OsUser, "in"));
            Assert.Equal("20", Store.GetLastKnownCdr(OsUser, "out"));
            Assert.Equal(1, Store.GetCallsCount(OsUser, "out"));

            Assert.True(Store.ResetMissedCalls(OsUser));
            Assert.Equal(0, Store.GetMissedCallsCount(OsUser));

            // An internal call keeps its flag; a call for an OS user the store does not know is not recorded.
            Store.RegisterTerminatedCall(OsUser, new CallHistoryItemViewModel { CdrID = 30, CallDate = new DateTime(2026, 1, 6), CallerID = "1001", CalledID = "202", CallType = "out", IsInternal = true }, false);
            // A second Repository opened on the same file reads the raw TerminatedCalls set to
            // confirm that IsInternal was persisted; the using block disposes it.
            using (var other = new Repository())
                Assert.True(other.OpenDatabase(Path.Combine(_folder, "Data", "local.db")).TerminatedCalls.Single(c => c.CdrID == 30).IsInternal);
            // A terminated call for an OS user with no user row throws instead of being stored.
            Assert.ThrowsAny<Exception>(() => Store.RegisterTerminatedCall(@"OFFICE\other", new CallHistoryItemViewModel { CdrID = 31, CallDate = DateTime.Now, CallerID = "500", CalledID = "1001", CallType = "in" }, false));
        }

        [StoreFact]
        public void DeletesACallById()
        {
            Store.InsertUser(OsUser, "1001", "", false);
            Store.RegisterTerminatedCall(OsUser, new CallHistoryItemViewModel { CdrID = 7, CallDate = DateTime.Now, CallerID = "1001", CalledID = "500", CallType = "out" }, false);
            Store.RegisterMissedCall(OsUser, new CallHistoryItemViewModel { CdrID = 8, CallDate = DateTime.Now, CallerID = "300" }, false);

            // DeleteCallById takes the CdrID. Deleting 7 removes the outgoing call and leaves the
            // missed call 8, and a second delete of 7 returns false.
            Assert.True(Store.DeleteCallById(7));
            Assert.Equal(0, Store.GetCallsCount(OsUser, "out"));
            Assert.Equal(1, Store.GetCallsCount(OsUser, "missed"));
            Assert.False(Store.DeleteCallById(7));
        }

        [StoreFact]
        public void CachesAnAddressBookWithEntriesAndDetails()
        {
            Store.InsertUser(OsUser, "1001", "", false);
            // IsChanged is true when the address book is first saved and false when identical data
            // is saved again.
            Assert.True(Store.SaveAddressBook(OsUser, new JSONAPIAbName { AbId = "ab1", AbName = "Office" }).IsChanged);
            Assert.False(Store.SaveAddressBook(OsUser, new JSONAPIAbName { AbId = "ab1", AbName = "Office" }).IsChanged);
            var entry = new JSONAPIAbEntryList { abId = "ab1", EntryId = "e1", Name = "Carla", Surname = "Rossi", EntryData = new List<JSONAPIAbEntryData>() };
            entry.EntryData.Add(new JSONAPIAbEntryData { DataId = "d1", TypeId = "1", Data = "0612345" });
            Store.StoreAddressBookContacts(OsUser, new List<JSONAPIAbEntryList> { entry });

            Assert.Equal("Office", Store.GetAddressBooks(OsUser).Single().AbName);
            Assert.Equal("Rossi", Store.GetAddressBookEntries(OsUser, "ab1").Single().Surname);
            var detail = Store.GetAddressBookEntryDetails(OsUser, "e1").Single();
            // The type label comes back as an empty string because the entry data never set one.
            Assert.Equal(new[] { "0612345", "1", "" }, new[] { detail.Data, detail.TypeID, detail.TypeLabel });

            // Purging the address book also removes its entries.
            Assert.True(Store.PurgeAddressBook(OsUser, Store.GetAddressBooks(OsUser).Single()));
            Assert.Empty(Store.GetAddressBookEntries(OsUser, "ab1"));
        }

        [StoreFact]
        public void SavesAndReadsLocalAndGlobalPreferences()
        {
            Store.InsertUser(OsUser, "1001", "", false);
            Store.SaveLocalPreference(OsUser, "theme", "dark");
            Assert.Equal("dark", Store.GetLocalPreference(OsUser, "theme", "light").PrefValue);
            // When no preference is stored, the given default is returned as PrefValue.
            Assert.Equal("light", Store.GetLocalPreference(OsUser, "font", "light").PrefValue);

            // An empty item name stores the hash for the list as a whole.
            Store.EnsureGlobalPreferenceUpdated("emoticons", "", "list-hash", 0);
            Store.EnsureGlobalPreferenceUpdated("emoticons", "smileys-7-wink", "wink-hash", 0, ";)");
            Assert.Equal("list-hash", Store.GetGlobalPreference("emoticons", false, false).HashKey);
            Assert.Equal("smileys-7-wink", Store.GetGlobalPreference("emoticons", true, true).PrefValue);
            Store.EnsureGlobalPreferenceUpdated("emoticons", "smileys-7-wink", "wink-hash", 0, ";)");
            Assert.Null(Store.GetGlobalPreference("emoticons", true, true));
            // The emoticon saved with the ";)" argument appears under the GlobalKeys dictionary
            // with the key ":wink:".
            Assert.Contains(":wink:", Store.GetEmoticonsData("emoticons")["GlobalKeys"].Keys);

            // A list's hash saved after one of its items goes to its own group row.
            Store.EnsureGlobalPreferenceUpdated("backgrounds", "sea", "sea-hash", 0);
            // Here the list hash is saved after an item, the reverse of the order used for the
            // emoticons above; the list and the item must still be read back separately.
            Store.EnsureGlobalPreferenceUpdated("backgrounds", "", "bg-list-hash", 0);
            Assert.Equal("bg-list-hash", Store.GetGlobalPreference("backgrounds", false, false)?.HashKey);
            Assert.Equal("sea-hash", Store.GetGlobalPreference("backgrounds", true, false, "sea").HashKey);
        }
    }
}
