/*
 * Holds the client's session state: the connected user and the time it was set, the session ID, a
 * separate authenticated flag, the server address and port, and the list of open chats. Logged in,
 * connected and authenticated are three independent checks on different fields.
 */
using System;
using System.Collections.Generic;

using BridaTix.Common;
using BridaTix.Client.ViewModels;

namespace BridaTix.Client
{
    public class SessionInfo
    {
        #region class members
        IBridaTixUser _connected = null;
        bool _isAuthenticated = false;

        DateTime? _connectedOn = null;

        List<ChatViewModel> _chatList = new List<ChatViewModel>();
        #endregion


        #region Public members
        public IBridaTixUser ConnectedUser
        {
            get
            {
                return _connected;
            }
            // Assigning the user, even to null, restamps the connection time with the local time.
            set
            {
                _connected = value;
                _connectedOn = DateTime.Now;
            }
        }
        public string SessionID { get; set; }
        public string PeerType { get; set; }
        public DateTime ConnectionStartedOn { get; set; }


        public bool IsLoggedIn
        {
            get
            {
                return (ConnectedUser != null);
            }
        }
        public string UserLogged
        {
            get
            {
                if (ConnectedUser == null)
                    return "";
                else
                    return ConnectedUser.CTIUserID;
            }
        }

        public List<ChatViewModel> OpenChats
        {
            get
            {
                return _chatList;
            }
        }

        public string Address { get; set; }
        public int Port { get; set; }
        #endregion

        #region Session Methods

        /// <summary>
        /// Connected means only a non-empty SessionID, whatever ConnectedUser or the authenticated
        /// flag hold.
        /// </summary>
        public bool IsConnected { get { return !string.IsNullOrEmpty(SessionID); } }
        public bool IsAuthenticated { get { return _isAuthenticated; } }

        public void ReadConnectionData(Dictionary<string, string> options)
        {
            Address = "127.0.0.1";
            Port = 8081;

            foreach (string key in options.Keys)
            {
                string val = options[key];

                switch (key)
                {
                    case "Server":
                        Address = val;
                        break;

                    case "Port":
                        try
                        {
                            Port = Convert.ToInt32(val);
                        }
                        catch { }
                        break;
                }
            }
        }
        /// <summary>
        /// Empties only the open chat list; the user, session ID and authenticated flag are left
        /// unchanged.
        /// </summary>
        public void Clear()
        {
            _chatList.Clear();
        }

        public void SetAuthenticated(bool isAuthenticated)
        {
            _isAuthenticated = isAuthenticated;
        }
        #endregion
    }
}
