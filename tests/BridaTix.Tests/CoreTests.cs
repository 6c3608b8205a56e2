using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using BridaTix.API;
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
    /// <summary>The web-API stand-in the cores log in to, pointed at by the ApiUrl setting.</summary>
    public class WebApiFixture : IDisposable
    {
        public readonly string Users = Path.GetTempFileName();
        public readonly WebApiServer Server;

        public WebApiFixture()
        {
            File.WriteAllText(Users, "[{\"username\":\"anna\",\"password\":\"anna1\",\"name\":\"Anna Rossi\",\"extension\":\"201\"},"
                + "{\"username\":\"bruno\",\"password\":\"bruno1\",\"name\":\"Bruno Bianchi\",\"extension\":\"202\"},"
                + "{\"username\":\"carla\",\"password\":\"carla1\",\"name\":\"Carla Verdi\",\"extension\":\"203\",\"contacts\":[]}]");
            Server = new WebApiServer(CoreTests.FreePort(), Users);
            Server.Start();
            // Under Mono, System.Web swaps in its own configuration system the first time the API
            // URL-encodes a value, which hides this test's config file (the store's connection
            // string): let that happen now, then put the client configuration system back.
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object own = system?.GetValue(null);
            System.Web.HttpUtility.UrlEncode("a b");
            if (own != null && own.GetType().Name == "ClientConfigurationSystem")
                system.SetValue(null, own);
            ApiTests.SetAppSetting("ApiUrl", "http://127.0.0.1:" + Server.Port + "/api.php");
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    /// <summary>
    /// Drives CoreManager as the main window does, against the CTI and web-API stand-ins, each core
    /// with its own store in a temp folder.
    /// </summary>
    public class CoreTests : IClassFixture<WebApiFixture>, IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BridaTixCore" + Guid.NewGuid().ToString("N"));
        private readonly string _users;
        private readonly int _port = FreePort();
        private CtiServer _cti;

        public CoreTests(WebApiFixture web)
        {
            LocalStoreHost.LoadEdmSchemas();
            Directory.CreateDirectory(_folder);
            _users = Path.Combine(_folder, "users.json");
            File.Copy(web.Users, _users);
            _cti = new CtiServer(_users);
            _cti.Start(_port);
        }

        public void Dispose()
        {
            _cti.Stop();
        }

        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Until(Func<bool> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, Wait));
        }

        /// <summary>A core as App creates it, with its own folders, pointed at the CTI stand-in.</summary>
        private CoreManager NewCore(string name)
        {
            string folder = Path.Combine(_folder, name) + Path.DirectorySeparatorChar;
            var core = new CoreManager(folder, folder);
            core.Session.Port = _port;
            return core;
        }

        /// <summary>Logs in as the login panel does and waits for the first data load.</summary>
        private CoreManager LoggedIn(string user)
        {
            CoreManager core = NewCore(user);
            var loaded = new ManualResetEventSlim();
            core.DataLoaded += (s, e) => loaded.Set();
            core.Login(user, user + "1", "1", false);
            Assert.True(loaded.Wait(Wait));
            return core;
        }

        [StoreFact]
        public void LogsInRemembersTheUserAndRefusesAWrongPassword()
        {
            CoreManager core = NewCore("anna");
            var failed = new ManualResetEventSlim();
            var logged = new ManualResetEventSlim();
            core.LoginFailed += e => failed.Set();
            core.LoggedOn += e => logged.Set();

            core.Login("anna", "wrong", "1", true);
            Assert.True(failed.Wait(Wait));
            Assert.False(core.Session.IsAuthenticated);
            Assert.Null(core.RememberedUser);

            core.Login("anna", "anna1", "1", true);
            Assert.True(logged.Wait(Wait));
            Assert.Equal("anna", core.ConnectedUser.CTIUserID);
            Assert.Equal("anna1", core.RememberedUser.Pwd);
            Assert.False(string.IsNullOrEmpty(((ConnectionApiManager)core.Api).SessionID));
            core.Logout();
            Assert.False(core.Session.IsAuthenticated);
        }

        [StoreFact]
        public void FirstDataLoadOnAnEmptyStoreFetchesTheGlobalImages()
        {
            string backgrounds = Path.Combine(_folder, "globals", DataLoader.BACKGROUNDS_IMAGES_KEY);
            Directory.CreateDirectory(backgrounds);
            File.WriteAllBytes(Path.Combine(backgrounds, "sky.png"), new byte[] { 1, 2, 3 });

            CoreManager core = LoggedIn("anna");

            Assert.True(core.Loader.Done);
            Assert.True(core.Preferences.Loaded);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(core.AppFolder, "Images", "Backgrounds", "sky")));
            Assert.Contains(ImagesHolder.Backgrounds, i => i.Name == "sky");
        }

        [StoreFact]
        public void ContactsArriveWithTheirPresence()
        {
            CoreManager anna = LoggedIn("anna");
            UserViewModel bruno = anna.Contacts.Single();
            Assert.Equal("bruno", bruno.CTIUserID);
            Assert.Equal(UserChatStatus.Offline, bruno.ChatStatus);

            LoggedIn("bruno");
            Until(() => bruno.ChatStatus == UserChatStatus.Online);
        }

        [StoreFact]
        public void AChatMessageReachesTheOtherCoreAndComesBackRead()
        {
            CoreManager anna = LoggedIn("anna");
            CoreManager bruno = LoggedIn("bruno");

            anna.StartChat(anna.Contacts.Single());
            Until(() => anna.Chats.ActiveChats.Count == 1);
            ChatViewModel room = anna.Chats.ActiveChats[0];
            anna.SendMessage(room, "ciao");

            Until(() => bruno.Chats.ActiveChats.Any(r => r.Messages.OfType<MessageViewModel>().Any(m => m.Text == "ciao")));
            MessageViewModel sent = room.Messages.OfType<MessageViewModel>().Single(m => m.Text == "ciao");
            Assert.True(sent.IsMine);
            Assert.DoesNotContain(room.SendingMessages, room.Messages);
            Assert.False(sent.IsRead);

            ChatViewModel received = bruno.Chats.ActiveChats.Single();
            Assert.Equal(1, received.UnReadMessages);
            bruno.MarkAsRead(received);
            Until(() => sent.IsRead);
        }

        [StoreFact]
        public void AConferenceStartsWithItsTopicAndTakesANewOne()
        {
            CoreManager anna = LoggedIn("anna");
            CoreManager bruno = LoggedIn("bruno");

            anna.StartConference("Budget", new List<string> { "bruno" });
            Until(() => bruno.Chats.ActiveChats.Any(r => r.IsConference && r.Title == "Budget"));
            ChatViewModel conference = anna.Chats.ActiveChats.Single(r => r.IsConference);
            Assert.Equal("bruno", conference.Recipients.Single().CTIUserID);

            anna.ChangeTopic(conference.RoomID, "Budget 2027");
            Until(() => bruno.Chats.ActiveChats.Single().Title == "Budget 2027");
        }

        [StoreFact]
        public void AnInvitationIsReceivedAndAccepted()
        {
            CoreManager anna = LoggedIn("anna");
            CoreManager carla = LoggedIn("carla");
            InvitationEventArgs invitation = null;
            carla.InvitationReceived += e => invitation = e;

            anna.Connection.SendInvitationRequest("anna", "carla");
            Until(() => invitation != null);
            Assert.Equal("anna", invitation.ContactInfo.CTIUserID);

            carla.SendContactInvitationAgreement(invitation.ContactInfo.CTIUserID, InvitationStatus.Confirmed);
            Until(() => carla.Contacts.Any(c => c.CTIUserID == "anna" && c.InvitationStatus == InvitationStatus.Confirmed));
            Until(() => anna.Contacts.Any(c => c.CTIUserID == "carla" && c.InvitationStatus == InvitationStatus.Confirmed));
        }

        [StoreFact]
        public void AContactIsBlacklistedAndTakenBack()
        {
            CoreManager anna = LoggedIn("anna");
            UserViewModel bruno = anna.Contacts.Single();

            anna.SendContactBlacklistRequest("bruno");
            Until(() => bruno.InvitationStatus == InvitationStatus.BlackListed);
            anna.SendContactUnblackListRequest("bruno");
            Until(() => bruno.InvitationStatus == InvitationStatus.Confirmed);
        }

        [StoreFact]
        public void ADroppedLinkReconnects()
        {
            CoreManager anna = LoggedIn("anna");
            var loaded = new ManualResetEventSlim();
            anna.DataLoaded += (s, e) => loaded.Set();

            _cti.Stop();
            _cti = new CtiServer(_users);
            _cti.Start(_port);
            anna.Reconnect();

            Assert.True(loaded.Wait(Wait));
            Assert.True(anna.Session.IsAuthenticated);
            Assert.Equal("bruno", anna.Contacts.Single().CTIUserID);
        }
    }
}
