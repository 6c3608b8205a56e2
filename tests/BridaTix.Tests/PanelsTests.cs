/*
 * Integration tests that drive CoreManager as the main window does, against a CTI server and a web
 * API server started for each test instance. Both servers read the same users file written to a
 * temp folder. LogIn creates a core under a per-name subfolder, points it at the CTI port, logs in
 * and polls until DataLoaded fires. Every core is kept in a list, and Dispose logs each one out
 * before stopping the servers. Many results arrive on other threads, so the tests poll with
 * CoreTests.Until instead of asserting at once.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using BridaTix.Client;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.ViewModels;
using BridaTix.Core;
using BridaTix.Stubs;
using BridaTix.Stubs.WebApi;
using Xunit;

namespace BridaTix.Tests
{
    /// <summary>
    /// The call, history, address book, fax, home-panel and preference panels, driven through CoreManager as
    /// the main window drives them, against the CTI and web-API stand-ins.
    /// </summary>
    public class PanelsTests : IDisposable
    {
        /// <summary>
        /// Unique for each test instance, so the per-user core folders never collide between tests.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BridaTixPanels" + Guid.NewGuid().ToString("N"));
        private readonly CtiServer _cti;
        private readonly WebApiServer _webApi;
        /// <summary>
        /// Every logged-in core, so Dispose can log it out; a test that logs out itself removes its
        /// core from this list.
        /// </summary>
        private readonly List<CoreManager> _cores = new List<CoreManager>();

        public PanelsTests()
        {
            // Cores open a local store, so the schema resolver must be registered first.
            LocalStoreHost.LoadEdmSchemas();
            Directory.CreateDirectory(_folder);
            string users = Path.Combine(_folder, "users.json");
            // Three accounts with extensions 201, 202 and 203; both servers load this file, so
            // logins and directory data agree.
            File.WriteAllText(users, "[{\"username\":\"alice\",\"password\":\"alice1\",\"name\":\"Alice Martin\",\"extension\":\"201\"},"
                + "{\"username\":\"bob\",\"password\":\"bob1\",\"name\":\"Bob Keller\",\"extension\":\"202\"},"
                + "{\"username\":\"carol\",\"password\":\"carol1\",\"name\":\"Carol Stone\",\"extension\":\"203\"}]");
            _cti = new CtiServer(users) { AnswerDelay = 300 };
            // Port 0 lets the server pick a free port, which LogIn reads back through _cti.Port.
            _cti.Start(0);
            int port = WebApiFixture.FreePort();
            _webApi = new WebApiServer(port, users);
            _webApi.Start();
            // CoreManager reads ApiUrl from the app settings, so this must be set before any core
            // is created.
            WebApiFixture.SetAppSetting("ApiUrl", "http://127.0.0.1:" + port + "/api.php");
        }

        public void Dispose()
        {
            // Cores are logged out while both servers are still up.
            foreach (CoreManager core in _cores)
                core.Logout();
            _cti.Stop();
            _webApi.Stop();
        }

        /// <summary>
        /// A core logged in as the user, with its first data load done (each core keeps its data under its
        /// own folder, so a second core of the same user reopens what the first kept).
        /// </summary>
        private CoreManager LogIn(string user, string password, string name = null)
        {
            // The folder name defaults to the user name, so a later login of the same user reopens
            // that user's data; passing another name gives a fresh folder.
            string folder = Path.Combine(_folder, name ?? user) + Path.DirectorySeparatorChar;
            var core = new CoreManager(folder, folder);
            core.Session.Port = _cti.Port;
            bool loaded = false;
            // The handler is attached before Login so that a quick DataLoaded is not missed.
            core.DataLoaded += (s, e) => loaded = true;
            core.Login(user, password, "1", false);
            CoreTests.Until(() => loaded);
            _cores.Add(core);
            return core;
        }

        [StoreFact]
        public void ACallIsPlacedAnsweredAndHungUp()
        {
            CoreManager alice = LogIn("alice", "alice1");
            var statuses = new List<CallStatus>();
            // Handlers are hooked as calls are added. NewItems is null for removals, hence the
            // empty array, and the list is locked because status changes can arrive on another
            // thread.
            alice.Calls.CollectionChanged += (s, e) =>
            {
                foreach (CallViewModel added in e.NewItems ?? new CallViewModel[0])
                    added.PropertyChanged += (o, p) => { if (p.PropertyName == "Status") lock (statuses) statuses.Add(added.Status); };
            };
            CallViewModel call = alice.StartCall(null, new UserViewModel { FullName = "Bob Keller", ExtNum = "202" });

            // The status sequence must be exactly Ringing, Ongoing and Down; once the call is hung
            // up, it also leaves the Calls collection.
            CoreTests.Until(() => call.Status == CallStatus.Ongoing);
            CoreTests.Until(() => alice.Calls.Contains(call));
            alice.HangUpCall(call);
            CoreTests.Until(() => call.Status == CallStatus.Down);
            Assert.Equal(new[] { CallStatus.Ringing, CallStatus.Ongoing, CallStatus.Down }, statuses.ToArray());
            CoreTests.Until(() => !alice.Calls.Contains(call));
        }

        [StoreFact]
        public void AnAnsweredCallIsTransferred()
        {
            // The transfer target's core is logged in first so that extension 203 has a client to
            // receive the call.
            CoreManager carol = LogIn("carol", "carol1");
            CoreManager alice = LogIn("alice", "alice1");
            var statuses = new List<CallStatus>();
            // An outside number is dialled through a call view model with only a phone-number
            // recipient.
            CallViewModel call = alice.StartCall(new CallViewModel("") { Recipient = new UserViewModel { FullName = "0612345", PhoneNumber = "0612345" } }, null);
            call.PropertyChanged += (o, p) => { if (p.PropertyName == "Status") lock (statuses) statuses.Add(call.Status); };
            CoreTests.Until(() => call.Status == CallStatus.Ongoing);

            // Alice's own extension is busy on this call, so the PBX refuses the first transfer.
            alice.TransferCall(call, "201", "blind", false, "Direct");
            alice.TransferCall(call, "203", "blind", false, "Direct");
            CoreTests.Until(() => call.Status == CallStatus.Transferred);
            // Two transfers are requested but only the second succeeds, so Transferred must be
            // recorded exactly once.
            Assert.Single(statuses, CallStatus.Transferred);
            // The target core ends with an ongoing call of its own.
            CoreTests.Until(() => carol.Calls.Any(c => c.Status == CallStatus.Ongoing));
        }

        [StoreFact]
        public void CallHistoryIsFetchedAndACallDeleted()
        {
            // Three answered calls from 202 to 201 at one-minute steps, lasting 30 to 32, plus one
            // call from 203 with zero duration, which the history reports as missed.
            for (int i = 0; i < 3; i++)
                _webApi.AddCall("202", "201", DateTime.Now.AddMinutes(i - 3), 30 + i);
            _webApi.AddCall("203", "201", DateTime.Now, 0);
            CoreManager alice = LogIn("alice", "alice1");
            int missed = -1;
            alice.MissedCallsNotification += (s, e) => missed = e.MissedCalls;

            // The "in" history holds the three answered calls, and the missed-calls notification
            // reports 0.
            alice.RefreshCallHistory("in");
            Assert.Equal(3, alice.CallsHistory.Count);
            Assert.Equal(0, missed);
            CallListItem newest = alice.CallsHistory.First();

            // As the window does: CallList deletes from the store, its refresh reads the store.
            alice.LocalStore.DeleteCallById(newest.ID);
            // With every filter null, SearchCalls rebuilds the list from the store, so the deleted
            // call is gone.
            alice.SearchCalls(null, "in", null, null);
            Assert.Equal(2, alice.CallsHistory.Count);
            Assert.DoesNotContain(alice.CallsHistory, c => c.ID == newest.ID);

            // Fetching "missed" returns only the zero-duration call and raises the notification
            // with 1.
            alice.RefreshCallHistory("missed");
            Assert.Single(alice.CallsHistory);
            Assert.Equal(1, missed);
        }

        [StoreFact]
        public void CallHistoryIsSearchedByNumberAndDays()
        {
            // Worked data: an outgoing call to 202, a missed call from 202, and an outgoing call
            // to an outside number.
            _webApi.AddCall("201", "202", DateTime.Now, 40);
            _webApi.AddCall("202", "201", DateTime.Now, 0);
            _webApi.AddCall("201", "0612345", DateTime.Now, 10);
            CoreManager alice = LogIn("alice", "alice1");

            // As the calls tab's search box does: the web API answers on another thread.
            alice.SearchCalls("202", "out", null, null);
            CoreTests.Until(() => alice.CallsHistory.Count == 1);
            Assert.Equal(new[] { "201", "202", "out" }, new[] { alice.CallsHistory[0].Call.CallerID, alice.CallsHistory[0].Call.CalledID, alice.CallsHistory[0].Call.CallType });
            alice.SearchCalls("202", "missed", null, null);
            CoreTests.Until(() => alice.CallsHistory.Count == 1 && alice.CallsHistory[0].Call.CallerID == "202");

            // Both outgoing calls fall in today's range, while tomorrow's range holds none.
            alice.SearchCalls(null, "out", DateTime.Today, DateTime.Today);
            CoreTests.Until(() => alice.CallsHistory.Count == 2);
            alice.SearchCalls(null, "out", DateTime.Today.AddDays(1), DateTime.Today.AddDays(1));
            CoreTests.Until(() => alice.CallsHistory.Count == 0);
        }

        [StoreFact]
        public void AddressBookEntriesAreSearched()
        {
            CoreManager alice = LogIn("alice", "alice1");

            // The search matches a surname. The result mixes initial-letter divisors with entries,
            // so each kind is picked out with OfType.
            List<IAddressBookItem> found = alice.SearchAddressBook("kell");
            var entry = Assert.Single(found.OfType<AddressBookEntryViewModel>());
            Assert.Equal("Bob", entry.Name);
            Assert.Equal("202", entry.Numbers.Single().Number);
            Assert.Equal("K", found.OfType<AddressBookInitialDivisorViewModel>().Single().InitialLetter);

            // An empty search reloads the full list. The PQRS bookmark then lands on "S", the only
            // one of those letters that begins a loaded surname.
            alice.SearchAddressBook("");
            Assert.Equal("S", alice.FindAddressBookBookmark("PQRS").InitialLetter);
        }

        [StoreFact]
        public void AFaxIsListedOpenedAndDeleted()
        {
            _webApi.AddFax("", "0612345", "fax.pdf", new byte[] { 1, 2, 3 });
            CoreManager alice = LogIn("alice", "alice1");
            FaxesListEventArgs listed = null;
            FaxEventArgs opened = null;
            alice.FaxesListReceived += (s, e) => listed = e;
            alice.FaxOpened += (s, e) => opened = e;

            // The list event is asserted right after the call, so it must be raised before
            // GetFaxes returns.
            alice.GetFaxes(new PagingInfoViewModel());
            FaxViewModel fax = Assert.Single(listed.FaxesList.List);
            Assert.Equal("0612345", fax.CallerID);

            // Viewing writes the fax's bytes to FullPath.
            alice.OpenFax(fax, FileActionType.View);
            Assert.Same(fax, opened.FaxInfo);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(fax.FullPath));

            // The file is deleted first; DeleteFax then lists the faxes again, leaving the last
            // list empty.
            File.Delete(fax.FullPath);
            alice.DeleteFax(fax);
            Assert.Empty(listed.FaxesList.List);
        }

        [StoreFact]
        public void AFaxIsSentByMailFromAMailToFaxSender()
        {
            // The test config delivers mail to this folder, as the client's config does on Linux runs.
            string pickup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FaxPickup");
            // Old mail is cleared so that Single finds only this test's message.
            if (Directory.Exists(pickup))
                Directory.Delete(pickup, true);
            CoreManager alice = LogIn("alice", "alice1");
            FaxSendersEventArgs senders = null;
            alice.FaxSendersReceived += (s, e) => senders = e;

            alice.InsertFaxSender("201", "alice@mail.localhost");
            string document = Path.Combine(_folder, "letter.txt");
            File.WriteAllText(document, "fax body");
            // Mail goes from the sender's address to the gateway address built from the
            // FAX_GATEWAY_ADDRESS_SETTING format and the dialled number, with the document
            // attached.
            alice.SendFax(senders.Senders.Single().Email, "0612345", "hello", new[] { document }, false);

            string mail = File.ReadAllText(Directory.GetFiles(pickup).Single());
            Assert.Contains("From: alice@mail.localhost", mail);
            Assert.Contains("To: " + string.Format(ConfigurationManager.AppSettings[CoreManager.FAX_GATEWAY_ADDRESS_SETTING], "0612345"), mail);
            Assert.Contains("letter.txt", mail);

            // The senders list is refreshed through the same event after an update and after a
            // delete.
            alice.UpdateFaxSender(senders.Senders.Single().MailToFaxId, "201", "fax@mail.localhost");
            Assert.Equal("fax@mail.localhost", senders.Senders.Single().Email);
            alice.DeleteFaxSender("201", "fax@mail.localhost");
            Assert.Empty(senders.Senders);
        }

        [StoreFact]
        public void CallForwardingIsSavedAndReadBack()
        {
            CoreManager alice = LogIn("alice", "alice1");

            // As the home panel does: the follow-me number is saved, then the forwarding button is pressed.
            Assert.True(alice.SaveFollowMe("333"));
            // ToggleCallForwarding returns the new state. Turning it on forwards unconditionally
            // to the saved follow-me number, and the second toggle turns it off again.
            Assert.True(alice.ToggleCallForwarding());
            CallPbxForwardingFields read = alice.GetPbxCallForwarding();
            Assert.Equal(1, read.Unconditional);
            Assert.Equal("333", read.UnconditionalNum);

            Assert.False(alice.ToggleCallForwarding());
            Assert.Equal(0, alice.GetPbxCallForwarding().Unconditional);
        }

        [StoreFact]
        public void AManagedNumberIsChosenAndKept()
        {
            CoreManager alice = LogIn("alice", "alice1");
            ManagedNumbersListEventArgs offered = null;
            alice.ManagedNumbersListed += (s, e) => offered = e;

            alice.RequestManagedNumbers();
            // The offered numbers are the three extensions in the users file.
            Assert.Equal(new[] { "201", "202", "203" }, offered.Numbers);
            var saved = new ManualResetEventSlim();
            // The handler is attached before the property is set, because setting it sends a save
            // to the server.
            alice.Connection.ReceivedMessage += e =>
            {
                if (e.Command == RequestType.Preferences_client_saved || e.Command == RequestType.Preferences_cti_saved)
                    saved.Set();
            };
            alice.PreferredManagedNumber = offered.Numbers[1];
            Assert.True(saved.Wait(10000));

            // A different folder name gives this core an empty local store, so the preferred
            // number must come back from the server.
            CoreManager again = LogIn("alice", "alice1", "alice2");
            Assert.Equal("202", again.Preferences.PreferredManagedNumber);
        }

        [StoreFact]
        public void AChatBackgroundIsSavedForTheUser()
        {
            CoreManager alice = LogIn("alice", "alice1");
            alice.ChatBackgroundImage = @"Images\Backgrounds\sea.png";
            // The core is logged out here and removed from the list, so Dispose does not log it
            // out a second time.
            alice.Logout();
            _cores.Remove(alice);

            // The window reads it after the next login's load.
            CoreManager again = LogIn("alice", "alice1");
            Assert.Equal(@"Images\Backgrounds\sea.png", again.ChatBackgroundImage);
        }
    }
}
