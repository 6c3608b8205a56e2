/*
 * Unit tests that exercise client view models and utilities directly, with no server. The chat,
 * call and preference view models are driven through public members. They are checked through
 * Messages, computed properties and what each PropertyChanged handler reads back. NetworkMonitor's
 * private timer and tick handler are reached by reflection. The DataLoader test answers each
 * request event at once through the loader's matching Notify method, so one RetrieveNextPreference
 * call walks every section against a local store in a temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BridaTix.Client;
using BridaTix.Client.Utilities;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.Enums;
using BridaTix.Common.ViewModels;
using Xunit;

namespace BridaTix.Tests
{
    public class ClientTests
    {
        [Fact]
        public void ChatRoomAddsOneDivisorPerDayAndDropsTheSendingPlaceholderOnItsOwnMessage()
        {
            var room = new ChatViewModel("room-1", false);
            room.AddRecipient(new UserViewModel() { CTIUserID = "bob" });
            // This puts the room's SendingMessages placeholder into Messages, where it must still
            // sit after the incoming messages below.
            room.PrepareForMessageSend();

            var monday = new DateTime(2024, 1, 1, 10, 0, 0);
            var fromBob = new MessageViewModel() { Text = "hi", SentDate = monday, SenderCTI = "bob" };
            room.AddMessage(fromBob);
            // A message with empty text, three days later, is not listed. "again", added after it
            // but dated an hour after "hi", follows "hi" under the same divisor.
            room.AddMessage(new MessageViewModel() { Text = "", SentDate = monday.AddDays(3), SenderCTI = "bob" });
            room.AddMessage(new MessageViewModel() { Text = "again", SentDate = monday.AddHours(1), SenderCTI = "bob" });
            Assert.Contains(room.SendingMessages, room.Messages);

            // The user's own message a day later removes the placeholder and opens a second day
            // with its own divisor.
            room.AddMessage(new MessageViewModel() { Text = "mine", SentDate = monday.AddDays(1), SenderCTI = "me", IsMine = true });

            Assert.DoesNotContain(room.SendingMessages, room.Messages);
            Assert.Equal(1, fromBob.UserIndex);
            Assert.Equal(
                new[] { "ChatDateDivisor", "hi", "again", "ChatDateDivisor", "mine" },
                room.Messages.Select(m => m is ChatDateDivisor ? "ChatDateDivisor" : ((MessageViewModel)m).Text));
            // The divisor's SentDate is midnight of its day, not the time of the message that
            // opened it.
            Assert.Equal(monday.Date.AddDays(1), room.Messages[3].SentDate);
            // A room created with true as its second argument starts retrieving messages from one
            // month back.
            Assert.Equal(HistoryItems.OneMonthAgo, new ChatViewModel("conference-1", true).MessagesRetrievedDate);
        }

        [Fact]
        public void CallReadsItsTypeFromTheCallIdAndNamesItsStatus()
        {
            var outgoing = new CallViewModel("1700000000-O-201");
            outgoing.Status = CallStatus.Ringing;
            Assert.Equal(CallType.Outcoming, outgoing.CallType);
            Assert.Equal("COMPOSIZIONE IN CORSO", outgoing.CallMessage);

            // An id with an empty segment before X is read as an internal call.
            var internalCall = new CallViewModel("1700000000--X-201");
            Assert.True(internalCall.IsInternal);
            internalCall.Status = CallStatus.Down;
            Assert.Equal("CHIAMATA TERMINATA", internalCall.CallMessage);
            // Moving to Down also records ClosedOn, which otherwise stays DateTime.MaxValue.
            Assert.NotEqual(DateTime.MaxValue, internalCall.ClosedOn);
        }

        [Fact]
        public void ViewModelsAnnounceAChangeAfterStoringIt()
        {
            var seen = new List<string>();
            var call = new CallViewModel("1700000000-O-201");
            // Each handler reads the property back when notified, so "closed" in seen proves
            // ClosedOn was stored before PropertyChanged fired.
            call.PropertyChanged += (s, e) => { if (e.PropertyName == "ClosedOn") seen.Add(call.ClosedOn == DateTime.MaxValue ? "open" : "closed"); };
            call.Status = CallStatus.Down;

            var prefs = new PreferencesViewModel();
            // Values holds both preference entries before the setters run; the handler then
            // expects to read the new values back through the getters.
            prefs.Values[PreferencesViewModel.PREFERRED_FAX_NUMBER_KEY] = new SingleValuePreferenceViewModel(PreferencesViewModel.PREFERRED_FAX_NUMBER_KEY) { Value = "0401" };
            prefs.Values[PreferencesViewModel.PREFERRED_MANAGED_NUMBER_KEY] = new SingleValuePreferenceViewModel(PreferencesViewModel.PREFERRED_MANAGED_NUMBER_KEY) { Value = "201" };
            prefs.PropertyChanged += (s, e) => seen.Add(e.PropertyName == "PreferredFaxNumber" ? prefs.PreferredFaxNumber : prefs.PreferredManagedNumber);
            prefs.PreferredFaxNumber = "0402";
            prefs.PreferredManagedNumber = "202";

            var room = new ChatViewModel("room-2", false);
            room.PropertyChanged += (s, e) => { if (e.PropertyName == "DateDescription") seen.Add(room.DateDescription); };
            // Setting StartedOn to now must already have updated DateDescription to today's date
            // group when the change is announced.
            room.StartedOn = DateTime.Now;

            Assert.Equal(new[] { "closed", "0402", "202", DateUtility.GetDateGroup(HistoryItems.Today) }, seen);
        }

        [Fact]
        public void NetworkMonitorKeepsWaitingWhenTheAddressLookupFails()
        {
            // The lookup goes to a provider URL that answers nothing here (the default, or a stopped stand-in that a test left in the config), so it gives no address.
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
            NetworkMonitor.Mode = NetworkCheckingMode.WaitingNetwork;
            // _mainTimer is private and static; it is passed as the sender to the tick handler, as
            // the timer itself would pass it.
            object timer = typeof(NetworkMonitor).GetField("_mainTimer", hidden).GetValue(null);

            typeof(NetworkMonitor).GetMethod("NetworkMonitorTimer_Tick", hidden).Invoke(null, new object[] { timer, EventArgs.Empty });

            Assert.Equal(NetworkCheckingMode.WaitingNetwork, NetworkMonitor.Mode);
            // After the failed lookup, the mode is unchanged and the timer stays enabled for
            // another try; IsEnabled is read by reflection because the timer's type is not
            // referenced here.
            Assert.True((bool)timer.GetType().GetProperty("IsEnabled").GetValue(timer));
        }

        [StoreFact]
        public void DataLoaderWalksEverySectionAndFetchesTheValuesOfAChangedGlobalOne()
        {
            // A GUID in the folder name keeps any earlier store from being reused.
            string folder = Path.Combine(Path.GetTempPath(), "BridaTixLoader" + Guid.NewGuid().ToString("N"));
            using (var store = LocalStoreHost.Open(folder))
            {
                // The global sections as a previous load left them; the server's emoticons have changed since.
                foreach (string key in new[] { DataLoader.BACKGROUNDS_IMAGES_KEY, DataLoader.CONTACTS_IMAGES_KEY, DataLoader.EMOTICONS_IMAGES_KEY })
                    store.EnsureGlobalPreferenceUpdated(key, "", "old", 1);

                var loader = new DataLoader();
                loader.AssignRepository(store);
                var asked = new List<string>();
                loader.GlobalPreferenceRequested += e =>
                {
                    asked.Add(e.PreferenceName + (e.OnlyHash ? " hash" : ""));
                    // Only the emoticons hash differs from the stored "old", so only that section
                    // goes on to ask for its list and then its value.
                    loader.NotifyGlobalHashReceived(e.PreferenceName, e.PreferenceName == DataLoader.EMOTICONS_IMAGES_KEY ? "new" : "old");
                };
                loader.GlobalPreferenceListRequested += e =>
                {
                    asked.Add(e.PreferenceName + " list");
                    var smile = new JSONGlobalPreferenceValue() { PreferenceKey = e.PreferenceName, Code = "faces-1-smile", Hash = "s1", Shortcut = ":)" };
                    loader.NotifyGlobalListReceived(e.PreferenceName, new List<JSONGlobalPreferenceValue>() { smile }, true);
                };
                loader.GlobalPreferenceValueRequested += e =>
                {
                    asked.Add(e.PreferenceValue);
                    var smile = new JSONGlobalPreferenceValue() { PreferenceKey = e.PreferenceName, Code = e.PreferenceValue, Hash = "s1", Shortcut = ":)" };
                    // Every handler answers immediately through a Notify method, which lets the
                    // whole walk finish inside a single RetrieveNextPreference call.
                    loader.NotifyGlobalValueReceived(e.PreferenceName, smile, true);
                };
                loader.OwnedPreferenceRequested += e =>
                {
                    asked.Add(e.PreferenceName);
                    loader.NotifyOwnedPreferenceLoaded(e.PreferenceName);
                };
                bool loaded = false;
                loader.PreferencesLoaded += (sender, e) => loaded = true;

                loader.RetrieveNextPreference();

                Assert.True(loaded && loader.Done);
                // The expected order is the walk itself: the three global hashes, the emoticons
                // list and value, then the owned sections one after another.
                Assert.Equal(new[] { "backgrounds_windows hash", "default_contact_images hash", "emoticons hash", "emoticons list", "faces-1-smile",
                    "PBX", "Preferences", "Contacts", "Fax", "AddressBooks", "Conferences", "ManagedNumber", "FollowMe" }, asked);
                // The new hash is stored once the changed section has been fetched.
                Assert.Equal("new", store.GetGlobalPreference(DataLoader.EMOTICONS_IMAGES_KEY, false, false).HashKey);

                // A reconnect asks for the owned sections again, the managed number among them.
                asked.Clear();
                // After ClearNotGlobalPreferences, the next walk asks for the owned sections
                // again.
                loader.ClearNotGlobalPreferences();
                loader.RetrieveNextPreference();
                Assert.Contains("ManagedNumber", asked);
            }
            // The store is already disposed here; an IOException from the delete is ignored so
            // cleanup cannot fail the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
