/*
 * Integration tests that drive ConnectionApiManager over HTTP against a WebApiServer running in
 * the same process. WebApiFixture creates a temporary folder with a two-user users.json, starts
 * the server on a free loopback port and writes that address into the ApiUrl appSetting. xUnit
 * builds the fixture once for the class but creates a new ApiTests instance for each test. The
 * server and its data are therefore shared, while each test gets its own manager, session and list
 * of raised events. Replies that the manager raises as events are collected in _received and read
 * back with Last<T>.
 */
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
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Stubs.WebApi;
using Xunit;

namespace BridaTix.Tests
{
    /// <summary>The web-API stand-in, started once on a free loopback port that the ApiUrl setting names.</summary>
    public class WebApiFixture : IDisposable
    {
        /// <summary>
        /// The files live under a randomly named temp folder, so they cannot clash with earlier
        /// runs or other folders there.
        /// </summary>
        public WebApiFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(Folder, "attachments"));
            string users = Path.Combine(Folder, "users.json");
            // Alice's password holds &, + and a space, so the successful logins below pass only if
            // the manager gets those characters to the server unchanged.
            File.WriteAllText(users, "[{\"username\":\"alice\",\"password\":\"al&ce+1 %\",\"name\":\"Alice Martin\",\"extension\":\"201\"},"
                + "{\"username\":\"bob\",\"password\":\"bob1\",\"name\":\"Bob Keller\",\"extension\":\"202\"}]");
            int port = FreePort();
            Server = new WebApiServer(port, users);
            Server.Start();
            // The URL is written only after Start, so the configured address names a server that
            // is already listening.
            SetAppSetting("ApiUrl", "http://127.0.0.1:" + port + "/api.php");
        }

        /// <summary>A loopback port free now, for a server that takes its port before it starts.</summary>
        public static int FreePort()
        {
            // Port 0 lets the operating system choose an unused port. Its number is known only
            // after Start, through LocalEndpoint. Stop releases it so that WebApiServer can bind
            // the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Sets an appSettings value of this process's config file, as a program's config would hold it.</summary>
        public static void SetAppSetting(string key, string value)
        {
            // Maps the config file the current AppDomain started with, not a per-user file, so the
            // value lands where ConfigurationManager.AppSettings reads it.
            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            // Removing the key first leaves it holding only the new value, whether or not it
            // existed before.
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            // Modified writes only the changed settings; RefreshSection then makes the next
            // AppSettings read go back to the file.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection keeps the configuration it loaded: drop it so that the file is read again.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            // Both steps use ?., so on a runtime without these private fields the clearing is
            // skipped and only RefreshSection applies.
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
        }

        public WebApiServer Server { get; private set; }

        /// <summary>Holds the users file and the "attachments" folder that the CTI stand-in fills.</summary>
        public string Folder { get; private set; }

        /// <summary>
        /// The server is stopped before its folder is deleted; the recursive delete also removes
        /// users.json and any attachments a test wrote.
        /// </summary>
        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>Runs ConnectionApiManager against the web-API stand-in, pointed at it by the ApiUrl setting.</summary>
    public class ApiTests : IClassFixture<WebApiFixture>
    {
        private readonly WebApiServer _server;
        private readonly string _folder;
        /// <summary>
        /// These initializers run again for every test, so no session or received event carries
        /// over from one test to the next.
        /// </summary>
        private readonly ConnectionApiManager _api = new ConnectionApiManager();
        private readonly List<APIMessageReceivedEventArgs> _received = new List<APIMessageReceivedEventArgs>();

        public ApiTests(WebApiFixture fixture)
        {
            _server = fixture.Server;
            _folder = fixture.Folder;
            // The lock is needed because replies to asynchronous calls such as GetCallListAsync
            // are raised on another thread while a test may be reading the list.
            _api.ReceivedMessage += e => { lock (_received) _received.Add(e); };
        }

        /// <summary>
        /// Gives the content of the most recent reply that is of type T, or null when no such reply
        /// has arrived.
        /// </summary>
        private T Last<T>() where T : class
        {
            lock (_received)
                return _received.Select(e => e.Content).OfType<T>().LastOrDefault();
        }

        [Fact]
        public void LogsInAndRefusesAWrongPassword()
        {
            // A refused login returns false and leaves ConnectedCTI as the empty string; the right
            // password then yields a non-empty SessionID.
            Assert.False(_api.SendAuthenticationRequest(APIUserType.CTI, "alice", "wrong"));
            Assert.Equal("", _api.ConnectedCTI);
            Assert.True(_api.SendAuthenticationRequest(APIUserType.CTI, "alice", "al&ce+1 %"));
            Assert.False(string.IsNullOrEmpty(_api.SessionID));
        }

        [Fact]
        public void RequestsWithoutASessionRaiseNothing()
        {
            // This test never logs in, so the manager has no session and the history request
            // returns null instead of throwing.
            Assert.Null(_api.GetLastCallsHistory(new CallListRequestFields()));
            // The stand-in refuses them (reply Null): the setters report failure and the getters give empty fields.
            Assert.Equal(0, _api.SetCallForwarding4Pbx(new CallPbxForwardingFields { IdPbx = 7, ExtNum = 201, Busy = 1 }));
            Assert.Equal(0, _api.SetPbxExtCfFollowMe(new CallPbxForwardingFields { IdPbx = 7, ExtNum = 201, FollowMe = 1, FollowMeNum = "0612" }));
            Assert.Equal(0, _api.SetCallForwarding4Number(new CallNumberForwardingFields { Number = "201", Busy = 1 }));
            Assert.Equal(0, _api.SetPbxExtVoiceMailData(new JSONAPIVoiceMailData { IdPbx = "7", IdExt = "201", Email = "alice@example.com" }));
            Assert.Null(_api.GetCallForwarding4Number("201").Number);
            Assert.Null(_api.GetPbxExtCfFollowMe("7", "201").FollowMeNum);
            // A refused getter still returns an object: GetPbxExtData keeps the IDPbx it was asked
            // for, while the fields only the server fills stay null.
            Assert.Equal("7", _api.GetPbxExtData("7", "201").IDPbx);
            Assert.Null(_api.GetPbxExtVoiceMailData("7", "201").Email);
            // None of the refused calls raised ReceivedMessage.
            Assert.Empty(_received);
        }

        [Fact]
        public void RaisesEachOfTwoRepliesInOneAnswer()
        {
            // ManageReceivedJSON is private, so it is called by reflection with one string holding
            // two reply objects separated by a newline; null fills its second parameter.
            MethodInfo manage = typeof(ConnectionApiManager).GetMethod("ManageReceivedJSON", BindingFlags.NonPublic | BindingFlags.Instance);
            manage.Invoke(_api, new object[] { "{\"reply\":\"AbGetList\",\"returnCode\":200,\"body\":{\"abList\":[]}}\n"
                + "{\"reply\":\"AbGetEntryDataTypes\",\"returnCode\":200,\"body\":{\"dataTypes\":[]}}", null });
            // Both replies must be raised, in the order they appear in the text.
            Assert.Equal(new[] { APIRequestType.AbGetList, APIRequestType.AbGetEntryDataTypes }, _received.Select(e => e.Command).ToArray());
        }

        [Fact]
        public void SetsThenGetsCallForwardingAndFollowMe()
        {
            // Once logged in the setters return 1, where without a session they returned 0.
            _api.SendAuthenticationRequest(APIUserType.CTI, "alice", "al&ce+1 %");
            Assert.Equal(1, _api.SetCallForwarding4Pbx(new CallPbxForwardingFields { IdPbx = 7, ExtNum = 201, Busy = 1, BusyNum = "333" }));
            CallPbxForwardingFields cf = _api.GetPbxExtCallForwarding("7", "201");
            Assert.Equal(1, cf.Busy);
            Assert.Equal("333", cf.BusyNum);

            Assert.Equal(1, _api.SetPbxExtCfFollowMe(new CallPbxForwardingFields { IdPbx = 7, ExtNum = 201, FollowMe = 1, FollowMeNum = "0612" }));
            CallPbxForwardingFields followMe = _api.GetPbxExtCfFollowMe("7", "201");
            Assert.Equal(1, followMe.FollowMe);
            Assert.Equal("0612", followMe.FollowMeNum);
            // BusyNum from the first call survives the follow-me update, so setting follow-me
            // keeps the busy forwarding of the same extension.
            Assert.Equal("333", followMe.BusyNum);
            Assert.Equal(1, _api.SetPbxExtVoiceMailData(new JSONAPIVoiceMailData { IdPbx = "7", IdExt = "201", Email = "alice@example.com" }));
        }

        [Fact]
        public void ListsAddressBookEntries()
        {
            _api.SendAuthenticationRequest(APIUserType.CTI, "alice", "al&ce+1 %");
            // AbGetEntryList returns nothing; its result arrives as a ReceivedMessage event, which
            // Last reads back.
            _api.AbGetEntryList(new AbRequestFields { EntryDataToSearch = "bob" });
            JSONAPIAbEntryList entry = Assert.Single(Last<JSONAPIAbGetListEntryResponse>().Body.EntryList);
            Assert.Equal("Bob", entry.Name);
            // 202 is bob's extension in the users file the fixture wrote.
            Assert.Equal("202", entry.EntryData[0].Data);
        }

        [Fact]
        public void ListsOpensAndDeletesAFax()
        {
            // The fax is filed under number 201 with three known bytes, so the download can be
            // compared byte for byte.
            _server.AddFax("201", "0611", "fax1.pdf", new byte[] { 1, 2, 3 });
            _api.SendAuthenticationRequest(APIUserType.CTI, "alice", "al&ce+1 %");
            FaxToMailRequestFields search = new FaxToMailRequestFields { Number = "201" };
            _api.GetFaxesList(search);
            JSONAPIFaxFields fax = Assert.Single(Last<JSONAPIFaxToMailGetFaxesListResponse>().Body.FaxesList);

            _api.GetFaxDocument(Convert.ToInt32(fax.FaxId), "open");
            Assert.Equal(new byte[] { 1, 2, 3 }, Last<JSONAPIGetFaxDocumentResponse>().Body.FaxFileData);
            // The action string passed to GetFaxDocument comes back in the raised event's
            // AdditionalOptions under ActionType.
            Assert.Equal("open", _received.Last().AdditionalOptions["ActionType"]);

            _api.DeleteFaxDocument(Convert.ToInt32(fax.FaxId));
            Assert.Equal(200, Last<JSONAPIDeleteFaxDocumentResponse>().ReturnCode);
            _api.GetFaxesList(search);
            // After the delete, the same search lists nothing.
            Assert.Empty(Last<JSONAPIFaxToMailGetFaxesListResponse>().Body.FaxesList);
        }

        [Fact]
        public void InsertsAndDeletesAMailToFaxSender()
        {
            _api.SendAuthenticationRequest(APIUserType.CTI, "alice", "al&ce+1 %");
            // The sender's address holds a +, and the listed address must match it exactly.
            _api.MailToFaxInsertSender("201", "alice+fax@example.com");
            _api.MailToFaxGetSenders();
            Assert.Equal("alice+fax@example.com", Assert.Single(Last<JSONAPIMailToFaxGetSendersListResponse>().Body.SendersList).Email);

            _api.MailToFaxDeleteSender("201", "alice+fax@example.com");
            _api.MailToFaxGetSenders();
            Assert.Empty(Last<JSONAPIMailToFaxGetSendersListResponse>().Body.SendersList);
        }

        [Fact]
        public void GetsCallHistory()
        {
            // AddCall takes the caller first: 202 calls 201 for 42 and 201 calls 203 for 7, so 201
            // is the callee once and the caller once.
            _server.AddCall("202", "201", DateTime.Now, 42);
            _server.AddCall("201", "203", DateTime.Now, 7);
            _api.SendAuthenticationRequest(APIUserType.CTI, "alice", "al&ce+1 %");
            // With CallType "in" and LastCdrID "0", only the call from 202 is returned; its
            // Duration comes back as the string "42".
            JSONAPIGetCdrDetailsListResponse history = _api.GetLastCallsHistory(new CallListRequestFields { Number = "201", CallType = "in", LastCdrID = "0" });
            JSONAPICdrCallList call = Assert.Single(history.Body.CallList);
            Assert.Equal("202", call.CallerID);
            Assert.Equal("42", call.Duration);

            ManualResetEvent arrived = new ManualResetEvent(false);
            // This handler is subscribed after the constructor's, and handlers run in subscription
            // order, so the reply is already in _received when the event is set.
            _api.ReceivedMessage += e => { if (e.Command == APIRequestType.CdrDetailsGetList) arrived.Set(); };
            _api.GetCallListAsync(new CallListRequestFields { Number = "201" });
            // The test waits at most five seconds for the asynchronous reply; without a CallType,
            // both calls involving 201 come back.
            Assert.True(arrived.WaitOne(5000));
            Assert.Equal(2, Last<JSONAPIGetCdrDetailsListResponse>().Body.CallList.Count);
        }

        [Fact]
        public void DownloadsAChatAttachment()
        {
            // The attachment is stored as a file named after its hash; the download must return
            // the file's text unchanged.
            File.WriteAllText(Path.Combine(_folder, "attachments", "hash1"), "QUJD");
            _api.SendAuthenticationRequest(APIUserType.CTI, "alice", "al&ce+1 %");
            Assert.Equal("QUJD", _api.GetChatAttachmentDownload("room1", "msg1", "a.txt", "hash1", "3", "4").FileData);
        }
    }
}
