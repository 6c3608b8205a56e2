using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using BridaTix.API;
using BridaTix.Client;
using BridaTix.Client.Utilities;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;
using BridaTix.Connector;
using BridaTix.LocalStore;
using log4net;

namespace BridaTix.Core
{
    /// <summary>
    /// The client's core: owns the session, the socket session, the web API, the local store, the
    /// data loader and the view models the windows show. It uses no WPF type: windows call its
    /// methods and listen to its events. Incoming socket and API messages are dispatched through
    /// the handler tables below; each part of the core (one partial file per feature) registers
    /// its handlers in its own Register... method.
    /// </summary>
    public partial class CoreManager
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly SessionInfo _session = new SessionInfo();
        private readonly IConnectionManager _connection = new ConnectionManager();
        private readonly IConnectionApiManager _api = new ConnectionApiManager();
        private readonly Repository _store = new Repository();
        private readonly DataLoader _loader = new DataLoader();
        private readonly PreferencesViewModel _preferences = new PreferencesViewModel();

        private readonly Dictionary<RequestType, Action<IJSONRequest>> _handlers = new Dictionary<RequestType, Action<IJSONRequest>>();
        private readonly Dictionary<APIRequestType, Action<APIMessageReceivedEventArgs>> _apiHandlers = new Dictionary<APIRequestType, Action<APIMessageReceivedEventArgs>>();

        private string _pwd;
        private string _pbxID;
        private bool _rememberMe;

        public CoreManager(string appFolder, string dataFolder)
        {
            AppFolder = appFolder;
            OSUser = Environment.UserDomainName + @"\" + Environment.UserName;

            _session.ReadConnectionData(ConfigurationManager.AppSettings.AllKeys.ToDictionary(k => k, k => ConfigurationManager.AppSettings[k]));
            _store.OpenDatabase(Path.Combine(dataFolder, "Data", "BridaTix.db"));
            _store.CheckDatabaseVersion();

            _connection.LoggedOn += Connection_LoggedOn;
            _connection.LoginFailed += Connection_LoginFailed;
            _connection.ReceivedMessage += Connection_ReceivedMessage;
            _connection.ErrorThrown += e => Log.Error("Socket session", e.Exception);
            _api.ReceivedMessage += Api_ReceivedMessage;
            _api.ErrorThrown += e => Log.Error("Web API", e.Exception);

            On(RequestType.Keepalive_pong, m => NetworkMonitor.ResetTimers(true));
            RegisterLoaderHandlers();
            RegisterContactHandlers();
            RegisterChatHandlers();
            RegisterCallHandlers();
            RegisterApiHandlers();

            NetworkMonitor.Core = this;
        }

        partial void RegisterCallHandlers();
        partial void RegisterApiHandlers();

        #region Properties

        /// <summary>Folder the downloaded images and files are kept under (ends with a separator).</summary>
        public string AppFolder { get; private set; }
        public string OSUser { get; private set; }
        public SessionInfo Session { get { return _session; } }
        public IConnectionManager Connection { get { return _connection; } }
        public IConnectionApiManager Api { get { return _api; } }
        public Repository LocalStore { get { return _store; } }
        public DataLoader Loader { get { return _loader; } }
        public PreferencesViewModel Preferences { get { return _preferences; } }
        public IBridaTixUser ConnectedUser { get { return _session.ConnectedUser; } }

        #endregion

        #region Events

        public event BridaTix.Client.LoginHandler LoggedOn;
        public event LoginFailedHandler LoginFailed;

        #endregion

        #region Login, logout, keep-alive

        /// <summary>
        /// The user remembered on this machine (with RememberMe and a stored password), or null.
        /// </summary>
        public BridaTix.LocalStore.Models.ChatUser RememberedUser
        {
            get
            {
                var user = _store.GetUserFromOSUser(OSUser) as BridaTix.LocalStore.Models.ChatUser;
                return (user != null && user.RememberMe && !string.IsNullOrEmpty(user.Pwd)) ? user : null;
            }
        }

        /// <summary>
        /// Opens the socket session and sends the credentials; the answer comes as LoggedOn or
        /// LoginFailed.
        /// </summary>
        public bool Login(string ctiUserID, string pwd, string pbxID, bool rememberMe)
        {
            _pwd = pwd;
            _pbxID = pbxID;
            _rememberMe = rememberMe;
            IBridaTixUser stored = _store.GetUserFromOSUser(OSUser);
            // The session reports this user back when the login succeeds; the store takes it only then.
            _connection.SetConnectedUser(stored != null && stored.CTIUserID == ctiUserID ? new UserViewModel(stored) { PbxID = pbxID } : new UserViewModel() { CTIUserID = ctiUserID, PbxID = pbxID });
            if (!_connection.Open(_session.Address, _session.Port))
            {
                RaiseLoginFailed("Server non raggiungibile");
                return false;
            }
            _connection.BeginReceive();
            _connection.SendAuthenticationRequest(ctiUserID, pwd, pbxID, _store.GetClientToken());
            return true;
        }

        public void Logout()
        {
            _connection.SendLogoutRequest();
            _connection.Close(false);
            _session.SetAuthenticated(false);
            _session.SessionID = null;
            _session.ConnectedUser = null;
            ClearSessionData();
        }

        public void Ping(string pingData)
        {
            _connection.SendKeepAliveRequest(pingData);
        }

        /// <summary>
        /// Closes the link and logs in again with the same credentials; the owned data is loaded
        /// again after the login.
        /// </summary>
        public void Reconnect()
        {
            IBridaTixUser user = _session.ConnectedUser;
            if (user == null)
                return;
            _connection.Close(true);
            _session.SetAuthenticated(false);
            if (_connection.Open(_session.Address, _session.Port))
            {
                _connection.BeginReceive();
                _connection.SendAuthenticationRequest(user.CTIUserID, _pwd, _pbxID, _store.GetClientToken());
            }
        }

        private void Connection_LoggedOn(LoginEventArgs e)
        {
            _store.InsertUser(OSUser, e.ConnectedUser.CTIUserID, _rememberMe ? _pwd : "", _rememberMe);
            // Owned data is loaded again at each login (after a logout or a reconnect).
            _loader.ClearNotGlobalPreferences();
            _session.ConnectedUser = e.ConnectedUser;
            _session.SessionID = _connection.SessionID;
            _session.PeerType = _connection.PeerType;
            _session.ConnectionStartedOn = DateTime.Now;
            _session.SetAuthenticated(true);
            _connection.SetConnectedUser(e.ConnectedUser);

            _api.PortSocket = _session.Port;
            _api.PeerType = _session.PeerType;
            _api.SendAuthenticationRequest(APIUserType.CTI, e.ConnectedUser.CTIUserID, _pwd);

            if (LoggedOn != null)
                LoggedOn(e);

            _loader.AssignRepository(_store);
            _loader.RetrieveNextPreference();
        }

        private void Connection_LoginFailed(LoginFailedEventArgs e)
        {
            _store.ClearStoredPassword(OSUser);
            _connection.Close(false);
            if (LoginFailed != null)
                LoginFailed(e);
        }

        private void RaiseLoginFailed(string message)
        {
            if (LoginFailed != null)
                LoginFailed(new LoginFailedEventArgs() { Message = message });
        }

        #endregion

        #region Dispatch

        /// <summary>Adds a handler for one socket message type; several may share a type.</summary>
        protected void On(RequestType type, Action<IJSONRequest> handler)
        {
            Action<IJSONRequest> existing;
            _handlers[type] = _handlers.TryGetValue(type, out existing) ? existing + handler : handler;
        }

        /// <summary>Adds a handler for one web-API reply type.</summary>
        protected void OnApi(APIRequestType type, Action<APIMessageReceivedEventArgs> handler)
        {
            Action<APIMessageReceivedEventArgs> existing;
            _apiHandlers[type] = _apiHandlers.TryGetValue(type, out existing) ? existing + handler : handler;
        }

        private void Connection_ReceivedMessage(MessageReceivedEventArgs e)
        {
            Action<IJSONRequest> handler;
            if (!_handlers.TryGetValue(e.Command, out handler))
                return;
            try
            {
                handler(e.Content);
            }
            catch (Exception ex)
            {
                Log.Error("Handling " + e.Command, ex);
            }
        }

        private void Api_ReceivedMessage(APIMessageReceivedEventArgs e)
        {
            Action<APIMessageReceivedEventArgs> handler;
            if (!_apiHandlers.TryGetValue(e.Command, out handler))
                return;
            try
            {
                handler(e);
            }
            catch (Exception ex)
            {
                Log.Error("Handling " + e.Command, ex);
            }
        }

        #endregion
    }
}
