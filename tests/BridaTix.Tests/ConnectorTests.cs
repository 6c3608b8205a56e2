/*
 * Integration tests of the client socket stack. ConnectionManager instances connect over loopback
 * either to a CtiServer loaded from users.json or to a bare TcpListener that writes hand-built
 * frames. xUnit builds a new instance per test, so each test gets its own server on a free port.
 * Client subscribes to ReceivedMessage, LoggedOn and LoginFailed before opening, then starts the
 * receive loop. Wait consumes queued messages until one matches. Dispose closes every client
 * tracked in _clients and then stops the server.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Connector;
using BridaTix.Stubs;
using Xunit;

namespace BridaTix.Tests
{
    /// <summary>
    /// The socket session (ConnectionManager over SocketManager) against the CTI server stand-in.
    /// </summary>
    public class ConnectorTests : IDisposable
    {
        private readonly CtiServer _server;
        private readonly List<Client> _clients = new List<Client>();

        public ConnectorTests()
        {
            // Start(0) lets the system pick a free port, which tests read back through
            // _server.Port.
            _server = new CtiServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.json")) { AnswerDelay = 200 };
            _server.Start(0);
        }

        public void Dispose()
        {
            // Clients opened against a bare listener are in _clients too, so they are closed here
            // as well.
            _clients.ForEach(c => c.Connection.Close(true));
            _server.Stop();
        }

        /// <summary>
        /// A ConnectionManager as the client uses it, with what it raised kept in order.
        /// </summary>
        private class Client
        {
            public readonly ConnectionManager Connection = new ConnectionManager();
            /// <summary>
            /// BlockingCollection lets the receive thread add items while the test thread takes
            /// them with a timeout.
            /// </summary>
            public readonly BlockingCollection<MessageReceivedEventArgs> Received = new BlockingCollection<MessageReceivedEventArgs>();
            public readonly BlockingCollection<string> Login = new BlockingCollection<string>();

            public Client(int port)
            {
                // Handlers are attached before Open and BeginReceive, so nothing raised right
                // after connecting is missed.
                Connection.ReceivedMessage += e => Received.Add(e);
                Connection.LoggedOn += e => Login.Add("on");
                Connection.LoginFailed += e => Login.Add("failed");
                Assert.True(Connection.Open("127.0.0.1", port));
                Connection.BeginReceive();
            }

            public T Wait<T>(RequestType command, Func<T, bool> match = null) where T : class, IJSONRequest
            {
                MessageReceivedEventArgs e;
                // The five-second timeout applies to each take, so a steady stream of unrelated
                // messages can stretch the wait. Every non-matching message is removed, and a
                // later Wait for it will not find it.
                while (Received.TryTake(out e, 5000))
                {
                    // The predicate gets e.Content cast to T, so T must be the content type sent
                    // with that command or the cast throws.
                    if (e.Command == command && (match == null || match((T)e.Content)))
                    {
                        return (T)e.Content;
                    }
                }
                throw new TimeoutException(command.ToString());
            }
        }

        /// <summary>
        /// With no password, the username followed by "1" is sent and LoggedOn is expected. With a
        /// password given, LoginFailed is expected instead.
        /// </summary>
        private Client LogIn(string user, string password = null)
        {
            var client = new Client(_server.Port);
            _clients.Add(client);
            client.Connection.SendAuthenticationRequest(user, password ?? user + "1", "1", "token");
            // Both login events feed one queue, so whichever outcome arrives first within five
            // seconds is the one checked.
            Assert.True(client.Login.TryTake(out string result, 5000));
            Assert.Equal(password == null ? "on" : "failed", result);
            return client;
        }

        [Fact]
        public void LogsInAndGetsContactsWithPresence()
        {
            Client bruno = LogIn("bruno");
            Client anna = LogIn("anna");
            // Each session receives its own non-empty SessionID.
            Assert.False(string.IsNullOrEmpty(anna.Connection.SessionID));
            Assert.NotEqual(anna.Connection.SessionID, bruno.Connection.SessionID);

            anna.Connection.SendContactListRequest();
            var contacts = anna.Wait<JSONContactsListResponse>(RequestType.Contacts_list).Body;
            // Contacts come back in this order. The one already logged in reports Online and the
            // one never logged in reports Offline, both as the enum's integer written as a string.
            Assert.Equal(new[] { "bruno", "carla" }, contacts.Select(c => c.ContactCTI));
            Assert.Equal(((int)UserChatStatus.Online).ToString(), contacts[0].OnlineStatus);
            Assert.Equal(((int)UserChatStatus.Offline).ToString(), contacts[1].OnlineStatus);

            // The earlier session is told when the later one comes online. Unrelated status
            // updates are skipped by the predicate.
            bruno.Wait<JSONChatStatusChangedResponse>(RequestType.Contact_online_status_update, s => s.Body.ContactCTI == "anna");
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            // The assertions inside LogIn do the checking: LoginFailed must arrive within five
            // seconds.
            LogIn("anna", "wrong");
        }

        [Fact]
        public void ChatMessageReachesTheOtherSession()
        {
            Client anna = LogIn("anna");
            Client bruno = LogIn("bruno");

            // The room must exist before sending, because its Id from Msg_room_added is the target
            // of the message.
            anna.Connection.SendChatRoomRequest("bruno");
            string room = anna.Wait<JSONChatStartedResponse>(RequestType.Msg_room_added).Body.Id;
            // The accented text checks that UTF-8 survives the round trip through the server.
            anna.Connection.SendMessageRequest(room, "ciao Bruno, è pronto?");

            // The other session gets the message forwarded with the same room, the same text and
            // the sender filled in.
            JSONMessage message = bruno.Wait<JSONMessageReceivedResponse>(RequestType.Msg_forward).Body;
            Assert.Equal(room, message.RoomID);
            Assert.Equal("ciao Bruno, è pronto?", message.MessageText);
            Assert.Equal("anna", message.SenderCTI);
        }

        [Fact]
        public void KeepAliveIsAnsweredAndLinkReopens()
        {
            Client anna = LogIn("anna");
            anna.Connection.SendKeepAliveRequest("20240101120000123");
            // The timestamp string sent in the keep-alive is echoed back unchanged in the pong.
            Assert.Equal("20240101120000123", anna.Wait<JSONPongResponse>(RequestType.Keepalive_pong).Body.TimeStamp);

            // The same ConnectionManager is closed, reopened, restarted for receiving and
            // authenticated again before the next keep-alive.
            anna.Connection.Close(true);
            Assert.True(anna.Connection.Open("127.0.0.1", _server.Port));
            anna.Connection.BeginReceive();
            anna.Connection.SendAuthenticationRequest("anna", "anna1", "1", "token");
            Assert.True(anna.Login.TryTake(out string result, 5000));
            Assert.Equal("on", result);
            anna.Connection.SendKeepAliveRequest("20240101120500000");
            // The second pong is matched on its own timestamp, so a late first pong cannot satisfy
            // the wait.
            anna.Wait<JSONPongResponse>(RequestType.Keepalive_pong, p => p.Body.TimeStamp == "20240101120500000");
        }

        [Fact]
        public void CallIsAnsweredAndHungUpWithMonitorUpdates()
        {
            Client anna = LogIn("anna");
            Client bruno = LogIn("bruno");
            anna.Connection.SendStartMonitoringRequest();
            // Monitoring is acknowledged before the call starts, so the status updates for the
            // call can be awaited.
            anna.Wait<JSONVPbxMonitorStartedResponse>(RequestType.Vpbx_monitor_started);

            anna.Connection.SendVpbxCallNewCallRequest("201", "202", "");
            bruno.Wait<JSONCallRingingResponse>(RequestType.Vpbx_call_ringing, c => c.Body.CallerID == "201");
            // The callee's monitor status goes to Ringing, compared as the enum's integer in
            // string form.
            anna.Wait<JSONVPbxMonitorUpdateResponse>(RequestType.Vpbx_monitor_update,
                u => u.Body.ContactCTI == "bruno" && u.Body.Status == ((int)UserPhoneStatus.Ringing).ToString());
            JSONCall call = anna.Wait<JSONCallAnsweredResponse>(RequestType.Vpbx_call_answered).Body;
            Assert.Equal("202", call.CalledID);

            // Hang-up needs the MacAddress and MyChannel carried by the answered call.
            anna.Connection.SendVpbxCallHangUpRequest(call.MacAddress, call.MyChannel);
            bruno.Wait<JSONCallHangedUpResponse>(RequestType.Vpbx_call_hangedup);
            // After the hang-up the callee's monitor status returns to Idle.
            anna.Wait<JSONVPbxMonitorUpdateResponse>(RequestType.Vpbx_monitor_update,
                u => u.Body.ContactCTI == "bruno" && u.Body.Status == ((int)UserPhoneStatus.Idle).ToString());
        }

        [Fact]
        public void DroppedLinkIsReported()
        {
            Client anna = LogIn("anna");
            var dropped = new ManualResetEventSlim();
            anna.Connection.ErrorThrown += e => dropped.Set();
            // Stopping the server must first deliver Server_closing and then make the client raise
            // ErrorThrown for the dropped link.
            _server.Stop();
            anna.Wait<JSONServerClosingResponse>(RequestType.Server_closing);
            Assert.True(dropped.Wait(5000));
        }

        [Fact]
        public void FramesAreReadAcrossAndWithinReads()
        {
            // A bare listener lets the test choose exactly where the frame bytes are split between
            // writes.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new Client(((IPEndPoint)listener.LocalEndpoint).Port);
            _clients.Add(client);
            using (TcpClient server = listener.AcceptTcpClient())
            {
                NetworkStream stream = server.GetStream();
                byte[] split = Frame("è un messaggio");
                // 0xC3 is the first byte of the two-byte UTF-8 encoding of "è". Cutting just after
                // it splits that character across two writes, so the reader must keep the partial
                // bytes rather than decode each read alone.
                int cut = Array.IndexOf(split, (byte)0xC3) + 1;
                stream.Write(split, 0, cut);
                // The pause makes it likely that the two halves arrive in separate reads.
                Thread.Sleep(300);
                stream.Write(split, cut, split.Length - cut);
                // Two whole frames in one write must come out as two messages, in order.
                byte[] two = Frame("uno").Concat(Frame("due")).ToArray();
                stream.Write(two, 0, two.Length);

                Assert.Equal("è un messaggio", client.Wait<JSONMessageReceivedResponse>(RequestType.Msg_forward).Body.MessageText);
                Assert.Equal("uno", client.Wait<JSONMessageReceivedResponse>(RequestType.Msg_forward).Body.MessageText);
                Assert.Equal("due", client.Wait<JSONMessageReceivedResponse>(RequestType.Msg_forward).Body.MessageText);
            }
            listener.Stop();
        }

        [Fact]
        public void ALostLinkIsOpenedAgainAndReadOn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new Client(((IPEndPoint)listener.LocalEndpoint).Port);
            _clients.Add(client);
            var errors = new BlockingCollection<Exception>();
            client.Connection.ErrorThrown += e => errors.Add(e.Exception);

            // Closed by the peer, then reset: each time the link is opened again and read.
            TcpClient server = listener.AcceptTcpClient();
            server.Close();
            server = Accept(listener);
            Send(server, "dopo la chiusura");
            Assert.Equal("dopo la chiusura", client.Wait<JSONMessageReceivedResponse>(RequestType.Msg_forward).Body.MessageText);
            // Linger on with a zero timeout makes Close reset the connection instead of closing it
            // gracefully.
            server.LingerState = new LingerOption(true, 0);
            server.Close();
            server = Accept(listener);
            Send(server, "dopo il reset");
            Assert.Equal("dopo il reset", client.Wait<JSONMessageReceivedResponse>(RequestType.Msg_forward).Body.MessageText);

            // A subscriber that throws is reported, and reading goes on.
            while (errors.TryTake(out _)) { }
            // This handler runs alongside the Client's own handler for every message and throws
            // only on Msg_forward.
            client.Connection.ReceivedMessage += e => { if (e.Command == RequestType.Msg_forward) throw new InvalidOperationException("subscriber"); };
            Send(server, "uno");
            Exception error;
            Assert.True(errors.TryTake(out error, 5000));
            Assert.Equal("subscriber", error.Message);
            // The next frame must still be read after a handler threw. The predicate skips "uno",
            // which may also be queued.
            Send(server, "due");
            client.Wait<JSONMessageReceivedResponse>(RequestType.Msg_forward, m => m.Body.MessageText == "due");
            listener.Stop();
            server.Close();
        }

        private static TcpClient Accept(TcpListener listener)
        {
            // An asynchronous accept with a timeout makes a client that never reconnects fail the
            // test instead of blocking it.
            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000), "the link was not opened again");
            return accept.Result;
        }

        private static void Send(TcpClient server, string text)
        {
            byte[] frame = Frame(text);
            server.GetStream().Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Frame builds a Msg_forward frame for room R1 carrying the given text, trailer included.
        /// </summary>
        private static byte[] Frame(string text)
        {
            var message = new JSONMessageReceivedResponse();
            message.Body.RoomID = "R1";
            message.Body.MessageText = text;
            return new JSONData(message).ToByte();
        }

        [Fact]
        public void OpenReturnsFalseWhenRefused()
        {
            // A listener is started only to get a free port and is stopped at once, so nothing
            // listens there. Open must then return false rather than throw.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.False(new ConnectionManager().Open("127.0.0.1", port));
        }
    }
}
