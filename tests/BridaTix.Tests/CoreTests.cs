/*
 * End-to-end tests of CoreManager, driven through the same public calls the windows use. Each test
 * writes a users file beside the web-API fixture's folder, starts a CtiServer on a free port and
 * creates one core per logged-in user, each in its own temp folder. Several users' cores run
 * together, so chats, files, presence, conferences and invitations pass between them through the
 * server. Cores fill their lists on the socket thread, so every check that depends on server
 * traffic goes through Until. Dispose closes every core's connection, stops the server and deletes
 * the temp root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BridaTix.API;
using BridaTix.Client;
using BridaTix.Client.Utilities;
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
    /// Drives CoreManager as the main window does, against the CTI and web-API stand-ins, each core
    /// with its own store in a temp folder.
    /// </summary>
    public class CoreTests : IClassFixture<WebApiFixture>, IDisposable
    {
        /// <summary>
        /// One twenty-second limit is used for every event wait and every Until poll.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        /// <summary>
        /// These must match the passwords in the users file written by the constructor.
        /// </summary>
        private static readonly Dictionary<string, string> Passwords = new Dictionary<string, string> { { "alice", "al&ce+1 %" }, { "bob", "bob1" }, { "carla", "carla1" } };

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BridaTixCore" + Guid.NewGuid().ToString("N"));
        private readonly string _users;
        private readonly string _globals;
        private readonly List<CoreManager> _cores = new List<CoreManager>();
        private readonly int _port;
        private CtiServer _cti;

        public CoreTests(WebApiFixture web)
        {
            // The store schemas are loaded before any CoreManager is created.
            LocalStoreHost.LoadEdmSchemas();
            Directory.CreateDirectory(_folder);
            // Beside the web API's users (alice and bob), so the attachments the CTI stand-in keeps
            // are the ones the web API serves; carla starts with no contacts.
            _users = Path.Combine(web.Folder, "cti-users.json");
            // Files placed under this folder, in subfolders named by DataLoader keys, are the
            // global images the first data load fetches.
            _globals = Path.Combine(web.Folder, "globals");
            // The first user has two extensions, which AnExtensionIsChosenAndKept relies on. The
            // third user has an empty contacts list.
            File.WriteAllText(_users, "[{\"username\":\"alice\",\"password\":\"al&ce+1 %\",\"name\":\"Alice Martin\",\"extension\":\"201\",\"extensions\":[\"201\",\"211\"]},"
                + "{\"username\":\"bob\",\"password\":\"bob1\",\"name\":\"Bob Keller\",\"extension\":\"202\"},"
                + "{\"username\":\"carla\",\"password\":\"carla1\",\"name\":\"Carla Verdi\",\"extension\":\"203\",\"contacts\":[]}]");
            _cti = new CtiServer(_users);
            _cti.Start(0);
            // The port is kept so ADroppedLinkReconnects can start a new server on the same port.
            _port = _cti.Port;
        }

        public void Dispose()
        {
            foreach (CoreManager core in _cores)
                core.Connection.Close(false);
            _cti.Stop();
            // An IOException from a file still held open is ignored so cleanup does not fail the
            // test.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Waits for the condition; the core fills its lists on the socket thread, so a read that meets a
        /// list being refilled is tried again.
        /// </summary>
        internal static void Until(Func<bool> condition)
        {
            // SpinUntil polls the condition, counting an InvalidOperationException as not yet, and
            // the assert fails once Wait has passed.
            Assert.True(SpinWait.SpinUntil(() => { try { return condition(); } catch (InvalidOperationException) { return false; } }, Wait));
        }

        /// <summary>A core as App creates it, with its own folders, pointed at the CTI stand-in.</summary>
        private CoreManager NewCore(string name)
        {
            // A GUID in the folder name gives two cores for the same user separate stores. The
            // path keeps a trailing separator.
            string folder = Path.Combine(_folder, name + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            var core = new CoreManager(folder, folder);
            // The port must be set before Login, because that is when the core connects.
            core.Session.Port = _port;
            _cores.Add(core);
            return core;
        }

        /// <summary>Starts a private chat with the core's only contact, as the contact list does.</summary>
        private static ChatViewModel StartChat(CoreManager core)
        {
            // Single throws unless the core has exactly one contact, so only users with one
            // contact can use this helper.
            core.StartChat(core.Contacts.Single());
            Until(() => core.Chats.ActiveChats.Count == 1);
            // The new chat is assumed to be the only active one.
            return core.Chats.ActiveChats[0];
        }

        /// <summary>Logs in as the login panel does and waits for the first data load.</summary>
        private CoreManager LoggedIn(string user)
        {
            CoreManager core = NewCore(user);
            // The last argument is false here. The first test passes true and then finds
            // RememberedUser filled in.
            core.Login(user, Passwords[user], "1", false);
            // Loader.Done marks the end of the first data load, which later assertions depend on.
            Until(() => core.Loader.Done);
            return core;
        }

        [StoreFact]
        public void LogsInRemembersTheUserAndRefusesAWrongPassword()
        {
            CoreManager core = NewCore("alice");
            var failed = new ManualResetEventSlim();
            var logged = new ManualResetEventSlim();
            core.LoginFailed += e => failed.Set();
            core.LoggedOn += e => logged.Set();

            // A wrong password with remembering requested must raise LoginFailed, leave the
            // session unauthenticated and remember nobody.
            core.Login("alice", "wrong", "1", true);
            Assert.True(failed.Wait(Wait));
            Assert.False(core.Session.IsAuthenticated);
            Assert.Null(core.RememberedUser);

            core.Login("alice", "al&ce+1 %", "1", true);
            Assert.True(logged.Wait(Wait));
            Assert.Equal("alice", core.ConnectedUser.CTIUserID);
            Assert.Equal("al&ce+1 %", core.RememberedUser.Pwd);
            // A successful login also opens a web-API session, read through the concrete
            // ConnectionApiManager.
            Assert.False(string.IsNullOrEmpty(((ConnectionApiManager)core.Api).SessionID));
            Until(() => core.Loader.Done);
            core.Logout();
            Assert.False(core.Session.IsAuthenticated);

            // Logging in again in the same process loads the data again.
            core.Login("alice", "al&ce+1 %", "1", true);
            // A login after Logout on the same core must refill the contacts.
            Until(() => core.Contacts.Count == 1);
        }

        [StoreFact]
        public void FirstDataLoadOnAnEmptyStoreFetchesTheGlobalImages()
        {
            // The image goes into the backgrounds key folder before any core exists, so the first
            // load on an empty store fetches it.
            string backgrounds = Path.Combine(_globals, DataLoader.BACKGROUNDS_IMAGES_KEY);
            Directory.CreateDirectory(backgrounds);
            File.WriteAllBytes(Path.Combine(backgrounds, "sky.png"), new byte[] { 1, 2, 3 });

            CoreManager core = LoggedIn("alice");

            Assert.True(core.Loader.Done);
            Assert.True(core.Preferences.Loaded);
            // The fetched file is stored under AppFolder/Images/Backgrounds without its extension.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(core.AppFolder, "Images", "Backgrounds", "sky")));
            // ImagesHolder is static, so the images it lists are shared by every core in the
            // process.
            Assert.Contains(ImagesHolder.Backgrounds, i => i.Name == "sky");
        }

        [StoreFact]
        public void ContactsArriveWithTheirPresence()
        {
            CoreManager alice = LoggedIn("alice");
            UserViewModel bob = alice.Contacts.Single();
            Assert.Equal("bob", bob.CTIUserID);
            Assert.Equal(UserChatStatus.Offline, bob.ChatStatus);
            // The contact's presence starts Offline, and its phone status reaches IdleInternal
            // once monitoring data arrives.
            Until(() => bob.PhoneStatus == UserPhoneStatusFinal.IdleInternal);

            LoggedIn("bob");
            // The same UserViewModel instance is updated in place when that contact logs in.
            Until(() => bob.ChatStatus == UserChatStatus.Online);
        }

        [StoreFact]
        public void AChosenPictureReachesTheContacts()
        {
            string images = Path.Combine(_globals, DataLoader.CONTACTS_IMAGES_KEY);
            Directory.CreateDirectory(images);
            // Real PNG files are written with System.Drawing.
            foreach (string name in new[] { "cat.png", "dog.png" })
                using (var bitmap = new System.Drawing.Bitmap(2, 2))
                    bitmap.Save(Path.Combine(images, name), System.Drawing.Imaging.ImageFormat.Png);
            CoreManager alice = LoggedIn("alice");
            CoreManager bob = LoggedIn("bob");
            // After both logins the shared ImagesHolder lists exactly the two pictures.
            Assert.Equal(2, ImagesHolder.ContactImages.Count);

            ImageData chosen = ImagesHolder.ContactImages[1];
            // The hashes are computed against the sender's AppFolder before SetUserImage, and
            // HashData is what the receiving contact ends up holding.
            chosen.CalculateHashes(alice.AppFolder);
            alice.SetUserImage(chosen);
            UserViewModel contact = bob.Contacts.Single();
            Until(() => contact.ImageHash == chosen.HashData);
            // The contact's icon path is relative and resolves inside the receiving core's
            // AppFolder.
            Assert.True(File.Exists(FileUtility.GetUrlFromRelativePath(bob.AppFolder, contact.CustomIconFullPath)));

            // A later login on a machine without the picture fetches it from the contact list.
            bob.Logout();
            // The new core gets a new, empty folder, so the picture can only come from the contact
            // list.
            CoreManager again = LoggedIn("bob");
            Until(() => File.Exists(FileUtility.GetUrlFromRelativePath(again.AppFolder, again.Contacts.Single().CustomIconFullPath)));
            Assert.Equal(chosen.HashData, again.Contacts.Single().ImageHash);
        }

        [StoreFact]
        public void AChatMessageReachesTheOtherCoreAndComesBackRead()
        {
            CoreManager alice = LoggedIn("alice");
            CoreManager bob = LoggedIn("bob");

            ChatViewModel room = StartChat(alice);
            alice.SendMessage(room, "ciao");

            Until(() => bob.Chats.ActiveChats.Any(r => r.Messages.OfType<MessageViewModel>().Any(m => m.Text == "ciao")));
            // The sender's room shows the message too, marked IsMine and still unread.
            Until(() => room.Messages.OfType<MessageViewModel>().Any(m => m.Text == "ciao"));
            MessageViewModel sent = room.Messages.OfType<MessageViewModel>().Single(m => m.Text == "ciao");
            Assert.True(sent.IsMine);
            Assert.DoesNotContain(room.SendingMessages, room.Messages);
            Assert.False(sent.IsRead);

            ChatViewModel received = bob.Chats.ActiveChats.Single();
            // The receiving room counts one unread message. MarkAsRead there must turn IsRead on
            // at the sender.
            Assert.Equal(1, received.UnReadMessages);
            bob.MarkAsRead(received);
            Until(() => sent.IsRead);

            // A second session of alice reads the chat back from the history.
            CoreManager again = LoggedIn("alice");
            // A second core of the same user starts the chat afresh and requests today's history.
            // The stored message must come back marked IsMine.
            again.RequestHistory(StartChat(again), HistoryItems.Today);
            Until(() => again.Chats.ActiveChats[0].Messages.OfType<MessageViewModel>().Any(m => m.Text == "ciao" && m.IsMine));
        }

        [StoreFact]
        public void AFileSentInAChatIsReceivedAndDownloaded()
        {
            CoreManager alice = LoggedIn("alice");
            CoreManager bob = LoggedIn("bob");
            ChatViewModel room = StartChat(alice);
            string path = Path.Combine(_folder, "note" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, "ciao");

            // On the sender side the file message becomes IsAvailable once it has been sent.
            alice.SendFile(room.RoomID, path);
            Until(() => room.Messages.OfType<FileMessageViewModel>().Any(f => f.IsAvailable));
            FileMessageViewModel file = null;
            // The assignment inside the lambda keeps the first file message found at the receiver.
            Until(() => (file = bob.Chats.ActiveChats.SelectMany(r => r.Messages.OfType<FileMessageViewModel>()).FirstOrDefault()) != null);
            Assert.Contains(file, bob.Chats.ActiveChats.Single().AttachedFiles);

            FileAvailableEventArgs available = null;
            // The assert reads available right after DownloadFile, so FileAvailable must be raised
            // before DownloadFile returns.
            bob.FileAvailable += e => available = e;
            try
            {
                bob.DownloadFile(file, FileActionType.Download);
                Assert.Equal("ciao", File.ReadAllText(available.FilePath));
            }
            finally
            {
                // The downloaded copy is deleted only when the event gave a path.
                if (available != null)
                    File.Delete(available.FilePath);
            }
        }

        [StoreFact]
        public void ATextAndAFileSentWhileLoggedOutAreStoredAtTheNextLogin()
        {
            CoreManager alice = LoggedIn("alice");
            // The recipient logs in once and then logs out, so it is known to the server but
            // offline during the sends.
            LoggedIn("bob").Logout();
            ChatViewModel room = StartChat(alice);
            string path = Path.Combine(_folder, "note" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, "ciao");
            alice.SendMessage(room, "ciao");
            alice.SendFile(room.RoomID, path);
            // The test waits until both the text and the file are confirmed on the sender before
            // the recipient logs in.
            Until(() => room.Messages.OfType<FileMessageViewModel>().Any(f => f.IsAvailable) && room.Messages.OfType<MessageViewModel>().Any(m => m.Text == "ciao"));

            // The core tells of a received message once it is stored.
            CoreManager bob = NewCore("bob");
            int received = 0;
            // The handler is attached before Login, so both messages delivered at login are
            // counted.
            bob.MessageReceived += e => received++;
            bob.Login("bob", Passwords["bob"], "1", false);
            Until(() => received == 2);
            // Both messages are stored in the recipient's LocalStore under that room.
            Assert.Equal(2, bob.LocalStore.GetMessages(bob.OSUser, "bob", room.RoomID).Count);
        }

        [StoreFact]
        public void AConferenceStartsWithItsTopicAndTakesANewOne()
        {
            CoreManager alice = LoggedIn("alice");
            CoreManager bob = LoggedIn("bob");

            // The conference is created with its topic and one participant.
            alice.StartConference("Budget", new List<string> { "bob" });
            Until(() => bob.Chats.ActiveChats.Any(r => r.IsConference && r.Title == "Budget"));
            Until(() => alice.Chats.ActiveChats.Any(r => r.IsConference));
            ChatViewModel conference = alice.Chats.ActiveChats.Single(r => r.IsConference);
            // On the creator's side the conference lists only the other participant.
            Assert.Equal("bob", conference.Recipients.Single().CTIUserID);

            alice.ChangeTopic(conference.RoomID, "Budget 2027");
            Until(() => bob.Chats.ActiveChats.Single().Title == "Budget 2027");
            // The participant is added after the topic change, and the other member sees the new
            // participant arrive.
            alice.AddParticipants(conference.RoomID, new List<string> { "carla" });
            Until(() => bob.Chats.ActiveChats.Single().Recipients.Any(r => r.CTIUserID == "carla"));
            alice.SendMessage(conference, "agenda");
            Until(() => bob.Chats.ActiveChats.Single().Messages.OfType<MessageViewModel>().Any(m => m.Text == "agenda"));

            // carla finds it among the latest conferences and opens it with its history.
            CoreManager carla = LoggedIn("carla");
            // The user added later finds exactly one conference, with its latest topic.
            ConferenceViewModel latest = carla.Conferences.Single();
            Assert.Equal("Budget 2027", latest.Topic);
            // Opening the conference must bring in the message sent before this user logged in.
            carla.OpenConference(latest);
            Until(() => carla.Chats.ActiveChats.Any(r => r.RoomID == conference.RoomID && r.Messages.OfType<MessageViewModel>().Any(m => m.Text == "agenda")));
        }

        [StoreFact]
        public void AnInvitationIsReceivedAndAccepted()
        {
            CoreManager alice = LoggedIn("alice");
            CoreManager carla = LoggedIn("carla");
            InvitationEventArgs invitation = null;
            carla.InvitationReceived += e => invitation = e;

            // The invitation goes through the raw Connection, not through a CoreManager method.
            alice.Connection.SendInvitationRequest("alice", "carla");
            Until(() => invitation != null);
            Assert.Equal("alice", invitation.ContactInfo.CTIUserID);

            carla.SendContactInvitationAgreement(invitation.ContactInfo.CTIUserID, InvitationStatus.Confirmed);
            // Accepting the invitation confirms the contact on both sides.
            Until(() => carla.Contacts.Any(c => c.CTIUserID == "alice" && c.InvitationStatus == InvitationStatus.Confirmed));
            Until(() => alice.Contacts.Any(c => c.CTIUserID == "carla" && c.InvitationStatus == InvitationStatus.Confirmed));
        }

        [StoreFact]
        public void AContactIsBlacklistedAndTakenBack()
        {
            CoreManager alice = LoggedIn("alice");
            UserViewModel bob = alice.Contacts.Single();

            // Blacklisting and taking back change the same UserViewModel instance in place.
            alice.SendContactBlacklistRequest("bob");
            Until(() => bob.InvitationStatus == InvitationStatus.BlackListed);
            alice.SendContactUnblackListRequest("bob");
            Until(() => bob.InvitationStatus == InvitationStatus.Confirmed);
        }

        [StoreFact]
        public void AnExtensionIsChosenAndKept()
        {
            CoreManager alice = NewCore("alice");
            ExtensionSelectionEventArgs offered = null;
            // The handler is attached before Login, so the extensions offered at login are
            // captured.
            alice.ExtensionSelectionRequested += (s, e) => offered = e;
            alice.Login("alice", Passwords["alice"], "1", false);
            Until(() => alice.Loader.Done);
            Assert.Equal(new[] { "201", "211" }, offered.AvailableExtensions.Select(x => x.ExtNum));

            // Choosing the second extension updates ConnectedUser and the user stored in
            // LocalStore.
            alice.SendExtensionSelectionRequest("1", "211", false);
            Until(() => alice.ConnectedUser.ExtNum == "211");
            Assert.Equal("211", alice.LocalStore.GetUserFromOSUser(alice.OSUser).ExtNum);
        }

        [StoreFact]
        public void AKeepAliveAnsweredResetsTheNetworkMonitor()
        {
            CoreManager alice = LoggedIn("alice");
            // NetworkMonitor.ServerOnline is static. It is set false here so that only the pong
            // can turn it back on.
            NetworkMonitor.ServerOnline = false;

            alice.Ping(DateUtility.DateFormatNumbers(DateTime.Now));
            Until(() => NetworkMonitor.ServerOnline);
        }

        [StoreFact]
        public void ADroppedLinkReconnects()
        {
            CoreManager alice = LoggedIn("alice");

            // A new server takes the same port, so Reconnect finds it without any change to the
            // Session settings.
            _cti.Stop();
            _cti = new CtiServer(_users);
            _cti.Start(_port);
            alice.Reconnect();

            Until(() => alice.Session.IsAuthenticated && alice.Loader.Done);
            // After reconnecting, the contacts are loaded again.
            Assert.Equal("bob", alice.Contacts.Single().CTIUserID);
        }
    }
}
