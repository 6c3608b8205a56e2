using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using log4net;
using BridaTix.Common;
using BridaTix.Common.Helpers;

namespace BridaTix.Connector
{
    /// <summary>
    /// Holds one TCP link, sends raw bytes and reads UTF-8 text, raising ReceivedJSON once per
    /// completed read and reconnecting when a read or connect fails.
    /// </summary>
    public class SocketManager : ISocketMgr
    {
        #region Static

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// One set of events per instance, so a Set in one SocketManager releases no other.
        /// </summary>
        private ManualResetEvent _connectDone = new ManualResetEvent(false);

        private ManualResetEvent _sendDone = new ManualResetEvent(false);

        private ManualResetEvent _receiveDone = new ManualResetEvent(false);

        /// <summary>
        /// Keeps the bytes of a UTF-8 character cut by the end of a read for the next one.
        /// </summary>
        private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();

        #endregion

        #region Const

        /// <summary>
        /// Counts loop passes of Thread.Sleep(1), so the real wait can run well past 3000 ms
        /// because each sleep is at least one timer tick.
        /// </summary>
        private const int MAX_MILLISEC_WAIT_CONN = 3000;
        private const char NULL_CHAR = '\0';

        #endregion

        #region Fields

        private IAsyncResult _readCurrentAsyncResult;

        private Socket _clientSocket;

        private IPEndPoint _ipEndPoint;

        private bool _online;

        private IAsyncResult _writeCurrentAsyncResult;

        #endregion

        #region Properties

        public Socket ClientSocket
        {
            get { return _clientSocket; }
        }

        public bool IsOpen
        {
            get
            {
                return ClientSocket != null && ClientSocket.Connected;
            }
        }

        public bool IsOnline
        {
            get
            {
                return this._online;
            }
        }

        #endregion

        #region Interface Methods

        public bool Open(string address, int port)
        {
            _ipEndPoint = NetworkHelper.GetIPEndPoint(address, port);

            if (!IsOpen)
            {
                Reconnect();
            }

            // Marked online before the wait, so IsOnline is true even when the method goes on to
            // return false.
            _online = true;

            var i = 0;

            // Wait until is connected
            while (!ClientSocket.Connected && i < MAX_MILLISEC_WAIT_CONN)
            {
                Thread.Sleep(1);
                i++;
            }

            return ClientSocket.Connected;
        }

        public void Close(bool force = false)
        {
            if (IsOpen || force)
            {
                _online = false;

                try
                {
                    ClientSocket.Shutdown(SocketShutdown.Both);
                    ClientSocket.Disconnect(false);
                    ClientSocket.Close();
                }
                catch (Exception e)
                {
                   Log.DebugFormat("<== SOCKET: ERROR {0} in ShutDown", e.Message);
                }

                // Only a forced close disposes here; a normal close leaves disposal to Reconnect.
                if (force && ClientSocket != null)
                {
                    ClientSocket.Dispose();
                }
            }
        }

        public void BeginReceive()
        {
            var stateObject = new StateObject();

            stateObject.WorkSocket = ClientSocket;

            // The read is started before waiting on _receiveDone, so a new receive is already
            // pending while the previous callback is still finishing.
            IAsyncResult asyncResult = ClientSocket.BeginReceive(stateObject.Buffer, 0, StateObject.BUFFER_SIZE, SocketFlags.None, OnReceive, stateObject);

            if (_readCurrentAsyncResult != null)
            {
                // Blocks until a callback signals _receiveDone; the event is never reset, so after
                // the first Set this wait returns at once.
                _receiveDone.WaitOne();
            }

            _readCurrentAsyncResult = asyncResult;

            if (_readCurrentAsyncResult != null)
            {
                Log.DebugFormat("<== SOCKET: {0} -> {1}", "New AsyncResult", _readCurrentAsyncResult.AsyncWaitHandle.Handle);
            }
        }
        #endregion

        #region Methods

        public void Send(byte[] data)
        {
            if (IsOpen)
            {
                var stateObject = new StateObject();

                stateObject.WorkSocket = ClientSocket;

                // Leaves Nagle's algorithm on, so small sends may be merged and held back briefly
                // before going out.
                ClientSocket.NoDelay = false;

                // Only the latest send is tracked; OnSend ends only the operation whose result
                // matches this field.
                _writeCurrentAsyncResult = ClientSocket.BeginSend(data, 0x00, data.Length, SocketFlags.None, OnSend, stateObject);
            }
        }

        private void OnConnect(IAsyncResult ar)
        {
            try
            {
                var stateObject = (StateObject)ar.AsyncState;

                Socket socket = stateObject.WorkSocket;

                // EndConnect runs only if the socket reports connected; a refused connect still
                // signals, so Reconnect stops waiting and Open returns false.
                if (socket.Connected)
                {
                    socket.EndConnect(ar);
                }
                _connectDone.Set();
            }
            catch (Exception e)
            {
                Log.DebugFormat("<== SOCKET: ERROR {0} in OnConnect", e.Message);

                // A failed connect is retried every second with no limit, so Reconnect can block
                // until the server answers.
                Thread.Sleep(1000);

                TryConnect();
            }
        }

        private void OnReceive(IAsyncResult ar)
        {
            try
            {
                var stateObject = (StateObject)ar.AsyncState;

                Socket socket = stateObject.WorkSocket;

                // Reconnect swaps in a new socket and reading goes on there once it connected;
                // the old one is disposed. A socket closed by Close is not reopened.
                if (!socket.Connected && _online)
                {
                    Reconnect();
                    if (IsOpen)
                    {
                        _receiveDone.Set();
                        BeginReceive();
                    }
                    return;
                }

                // A read that completes at once runs here before BeginReceive has stored its result.
                Log.DebugFormat("<== SOCKET: {0} -> Curr: {1}, Local: {2}", "Test AsyncResult", _readCurrentAsyncResult?.AsyncWaitHandle.Handle, ar.AsyncWaitHandle.Handle);

                int bytesRead;
                
                try
                {
                   bytesRead = socket.EndReceive(ar);
                }
                catch (SocketException e)
                {
                    Log.Error(e.Message, e);   

                    // A read ended by Close is not a lost link.
                    if (!_online)
                    {
                        return;
                    }

                    RaiseError(e);

                    Reconnect();

                    // The failed read gave nothing; reading goes on on the new socket once it
                    // connected.
                    if (IsOpen)
                    {
                        _receiveDone.Set();
                        BeginReceive();
                    }
                    return;
                }
                
                if (ar != _readCurrentAsyncResult)
                {
                   Log.DebugFormat("<== SOCKET: {0} ", "CAMBIATO ASYNC !" );
                }

                    
                if (bytesRead > 0)
                {
                    var chars = new char[bytesRead];
                    stateObject.Builder.Append(chars, 0, _decoder.GetChars(stateObject.Buffer, 0, bytesRead, chars, 0));
                    // Each read is raised as its own chunk; a JSON message split over two reads
                    // arrives as two fragments, and one read may hold several messages.
                    var rawJson = stateObject.Builder.ToString().Trim(NULL_CHAR);
                    stateObject.Builder.Clear();

                    RaiseReceivedJSON(rawJson);

                    // Signalled before BeginReceive so its wait on _receiveDone does not block
                    // this callback.
                    _receiveDone.Set();

                    this.BeginReceive();
                }
                else if (bytesRead == 0)
                {
                    // Zero bytes means the peer closed; text is raised only when the builder holds
                    // more than one character.
                    if (stateObject.Builder.Length > 1)
                    {
                        var rawJson = stateObject.Builder.ToString().Trim(NULL_CHAR);
                        RaiseReceivedJSON(rawJson);

                        // Continue to read
                        BeginReceive();
                    }

                    _receiveDone.Set();

                    // A link the peer closed is reported, then opened again and read once it
                    // connected.
                    if (_online)
                    {
                        RaiseError(new SocketException((int)SocketError.ConnectionReset));
                        Reconnect();
                        if (IsOpen)
                        {
                            BeginReceive();
                        }
                    }
                }
                
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                Log.DebugFormat("<== SOCKET: ERROR {0} in OnReceive", e.Message);

                RaiseError(e);
            }
        }

        private void Reconnect()
        {
            if (ClientSocket != null)
            {
               // Close marks the link offline; a reconnect leaves that mark as it was.
               bool online = _online;

               Close(false);

               _online = online;

               ClientSocket.Close();

               ClientSocket.Dispose();
            }

            try
            {
                // Create new endpoint
                _ipEndPoint = new IPEndPoint(_ipEndPoint.Address, _ipEndPoint.Port);

                // Create socket
                _clientSocket = NetworkHelper.CreateSocket();

                _decoder.Reset();
                _connectDone.Reset();
                TryConnect();

                // Blocks the caller until OnConnect signals; when called from OnReceive this holds
                // a receive callback thread.
                _connectDone.WaitOne();
            }
            catch (Exception e)
            {
                Log.DebugFormat("<== SOCKET: ERROR {0} in Reconnect", e.Message);

                throw;
            }
        }

        private void TryConnect()
        {
            var stateObject = new StateObject();
            stateObject.WorkSocket = ClientSocket;

            ClientSocket.BeginConnect(_ipEndPoint, OnConnect, stateObject);
        }

        private void OnSend(IAsyncResult ar)
        {
            try
            {
                if (ar == _writeCurrentAsyncResult)
                {
                    ClientSocket.EndSend(ar);
                }

                _sendDone.Set();
            }
            catch (Exception e)
            {
                Log.DebugFormat("<== SOCKET: ERROR {0} in OnSend", e.Message);
            }
        }

        #endregion

        #region Handlers

        public event ExceptionHandler ErrorThrown;

        public event ReceivedJSONEventHandler ReceivedJSON;

        /// <summary>
        /// Reads the handler before invoking it; a subscriber that throws is reported through
        /// ErrorThrown, and reading goes on.
        /// </summary>
        private void RaiseReceivedJSON(string rawJSON)
        {
            var e = new ReceivedJSONEventArgs();
            e.ReceivedJSON = rawJSON;

            if (ReceivedJSON != null)
            {
                try
                {
                    ReceivedJSON(e);
                }
                catch (Exception ex)
                {
                    RaiseError(ex);
                }
            }
        }

        private void RaiseError(Exception ex)
        {
            var e = new ExceptionEventArgs();
            e.Exception = ex;

            if (ErrorThrown != null)
            {
                ErrorThrown(e);
            }
        }

        #endregion
    }
}
