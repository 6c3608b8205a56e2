using BridaTix.Common;
using BridaTix.Core;
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Windows.Threading;

namespace BridaTix.Client.Utilities
{
    public static class NetworkMonitor
    {
        /// <summary>
        /// Read from the IPProviderUrl app setting, falling back to the built-in address when the
        /// setting is absent.
        /// </summary>
        private static readonly string IP_PROVIDER_URL = System.Configuration.ConfigurationManager.AppSettings["IPProviderUrl"] ?? "https://api.ipservice.example/......api/myipaddress.php";
        private static TimeSpan PINGER_TIMER_INTERVAL = new TimeSpan(0, 0, 5);
        private static TimeSpan NETWORKSEARCH_TIMER_INTERVAL = new TimeSpan(0, 0, 2);

        /// <summary>
        /// Time allowed for a reply after a ping before the server is treated as unreachable.
        /// </summary>
        private static TimeSpan PINGCHECK_TIMER_INTERVAL = new TimeSpan(0, 0, 20);

        /// <summary>
        /// Delay before SendCheckTimer_Tick sends a ping.
        /// </summary>
        private static TimeSpan SENDCHECK_TIMER_INTERVAL = new TimeSpan(0, 0, 20);

        private static DispatcherTimer _mainTimer;
        private static DispatcherTimer _aliveKeeperCheckTimer;
        private static DispatcherTimer _sendCheckTimer;

        /// <summary>
        /// Set true by ResetTimers(true), and false when the keep-alive timer expires.
        /// </summary>
        private static bool _serverOnline = false;

        /// <summary>
        /// Timestamp of the last ping, formatted by DateUtility and sent with Core.Ping.
        /// </summary>
        private static string _lastPingData = "";
        /// <summary>
        /// Counts Pinger ticks since the last ping; starting at 1 makes the first ping come after
        /// 11 ticks instead of 12.
        /// </summary>
        private static int _pingIterations = 1;
        #region Properties

        public static NetworkCheckingMode Mode
        {
            get;
            set;
        }

        public static string IPAddress
        {
            get;
            set;
        }

        public static CoreManager Core { get; set; }

        public static bool LoaderDone { get; set; }

        public static bool ServerOnline
        {
            get
            {
                return _serverOnline;
            }
            set
            {
                _serverOnline = value;
            }
        }

        /// <summary>
        /// True once any public IP has been obtained; it does not show whether the server answered.
        /// </summary>
        public static bool ServerConnected
        {
            get
            {
                return IsIPAddressValid(IPAddress);
            }
        }

        #endregion

        #region Events

        public static event NetworkAvailableHandler NetworkAvailable;
        public static event NetworkLostHandler NetworkLost;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs on first use of any member, so the main timer is already running in WaitingNetwork
        /// before StartMonitoring is called.
        /// </summary>
        static NetworkMonitor()
        {
            Mode = NetworkCheckingMode.WaitingNetwork;
            IPAddress = "0.0.0.0";
            SetTimerForCurrentMode();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Imposta i parametri relativi al timer da utilizzare, e li resetta.
        /// </summary>
        private static void SetTimerForCurrentMode()
        {
            // Only one main timer exists and its Tick handler is attached once at creation, so
            // repeated mode changes do not stack handlers.
            if (_mainTimer != null)
            {
                _mainTimer.Stop();
            }
            else
            {
                _mainTimer = new DispatcherTimer();
                _mainTimer.Tick += new EventHandler(NetworkMonitorTimer_Tick);
            }

            // A mode other than these two keeps the previous interval.
            switch (Mode)
            {
                case NetworkCheckingMode.Pinger:
                    _mainTimer.Interval = PINGER_TIMER_INTERVAL;
                    break;
                case NetworkCheckingMode.WaitingNetwork:
                    _mainTimer.Interval = NETWORKSEARCH_TIMER_INTERVAL;
                    break;
            }

            _mainTimer.Start();
        }

        /// <summary>
        /// Interroga una web page predefinita, che conosce l'indirizzo IP pubblico del PC
        /// </summary>
        /// <returns>l'indirizzo IP, o "0.0.0.0" in caso di errori.</returns>
        private static string GetIPAddress()
        {
            // Any exception leaves this placeholder, which IsIPAddressValid rejects.
            string result = "0.0.0.0";

            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(IP_PROVIDER_URL);

                // HTTP/1.0 without keep-alive or proxy, posting an empty body with ContentLength
                // 0.
                req.KeepAlive = false;
                req.ProtocolVersion = HttpVersion.Version10;

                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.Proxy = null;

                byte[] bytes = System.Text.Encoding.ASCII.GetBytes("");
                req.ContentLength = bytes.Length;
                var os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);
                os.Close();

                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                using (var sr = new System.IO.StreamReader(resp.GetResponseStream()))
                    result = sr.ReadToEnd();

                if (!string.IsNullOrEmpty(result) && result.Contains("YOURIP="))
                {
                    result = result.Replace("YOURIP=", "");
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        private static bool IsIPAddressValid(string ipAddress)
        {
            return (!string.IsNullOrEmpty(ipAddress) && ipAddress != "0.0.0.0");
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Inizia il monitoraggio dello stato della rete.
        /// </summary>
        public static void StartMonitoring()
        {
            // The static constructor has already started the timer, so this resumes polling after
            // it has been stopped, for example after the keep-alive timer expires.
            _mainTimer.Start();
        }

        /// <summary>
        /// The keep-alive timer is armed before Core.Ping, so a reply that never comes triggers a
        /// reconnect 20 seconds later.
        /// </summary>
        private static void Ping()
        {
            _pingIterations = 0;
            _lastPingData = DateUtility.DateFormatNumbers(DateTime.Now);
            SetupKeepAliveCheckTimer(true);
            Core.Ping(_lastPingData);
        }

        /// <summary>
        /// Stops both check timers; with start true it also marks the server online and restarts
        /// the main timer with a fresh ping count.
        /// </summary>
        public static void ResetTimers(bool start)
        {
            SetupKeepAliveCheckTimer(false);
            SetupSendCheckTimer(false);
            if (start)
            {
                    _serverOnline = true;
                    _pingIterations = 0;
                    _mainTimer.Start();
            }
        }

        /// <summary>
        /// Creates the keep-alive timer on first use; it starts only when start is true and
        /// LoaderDone is set, and is stopped otherwise.
        /// </summary>
        private static void SetupKeepAliveCheckTimer(bool start = true)
        {
            if (_aliveKeeperCheckTimer == null)
            {
                _aliveKeeperCheckTimer = new DispatcherTimer();
                _aliveKeeperCheckTimer.Tick += new EventHandler(AliveKeeperCheckTimer_Tick);
                _aliveKeeperCheckTimer.Stop();
                _aliveKeeperCheckTimer.Interval = PINGCHECK_TIMER_INTERVAL;
            }
            else
            {
                _aliveKeeperCheckTimer.Stop();
            }

            if (start && LoaderDone)
            {
                _aliveKeeperCheckTimer.Start();
            }

        }

        /// <summary>
        /// The send-check timer starts only when start is true and LoaderDone is set; any other
        /// call stops it.
        /// </summary>
        public static void SetupSendCheckTimer(bool start = true)
        {
            if (_sendCheckTimer == null)
            {
                _sendCheckTimer = new DispatcherTimer();
                _sendCheckTimer.Interval = SENDCHECK_TIMER_INTERVAL;
                _sendCheckTimer.Tick += new EventHandler(SendCheckTimer_Tick);
            }

            if (start && LoaderDone)
            {
                _sendCheckTimer.Start();
            }
            else
            {
                _sendCheckTimer.Stop();
            }
            
        }

        #endregion

        #region Events Handling

        private static void NetworkMonitorTimer_Tick(object sender, EventArgs e)
        {
            // Physical availability only; Pinger mode also needs the IP lookup to succeed.
            bool connected = NetworkUtility.IsNetworkAvailable();

            switch (Mode)
            {
                case NetworkCheckingMode.Pinger:
                    // se sono connesso dal punto di vista fisico, devo stabilire se anche il protocollo sia attivo.
                    // il protocollo generalmente viene filtrato nelle reti virtuali e nel wifi free, 
                    // quindi questo meccanismo è utile per procedere solo quando il protocollo risponde.
                    if (connected)
                    {
                        string ip = NetworkMonitor.GetIPAddress();
                        if (!IsIPAddressValid(ip))
                            connected = false;
                    }

                    if (!connected)
                    {
                        // abbiamo perso connettività, bisogna ricominciare ad esaminarla,
                        // segnaliamo anche alla GUI il cambiamento di stato
                        _pingIterations = 0;
                        // Stopped before the mode changes; SetTimerForCurrentMode then restarts it
                        // at the 2-second interval.
                        _mainTimer.Stop();
                        Mode = NetworkCheckingMode.WaitingNetwork;
                        NetworkMonitor.IPAddress = "0.0.0.0";
                        SetTimerForCurrentMode();

                        if (NetworkLost != null)
                            NetworkLost(new EventArgs());
                    }
                    else
                    {
                        _pingIterations++;

                        // After a reset to 0, ticks 1 to 12 run and the twelfth pings, so pings go
                        // out about every 60 seconds plus lookup time.
                        if (_pingIterations > 11)
                        {
                            Ping();
                        }
                    }
                    break;

                case NetworkCheckingMode.WaitingNetwork:
                    // questa checkbox è presa singolarmente, perchè quando siamo disconnessi la GUI
                    // non viene aggiornata e quindi non ci si puo' basare sull'evento NetworkLost.
                    if (connected)
                    {
                        // The timer is stopped while the IP lookup runs, and started again when
                        // the lookup gives no address.
                        _mainTimer.Stop();
                        string ip = NetworkMonitor.GetIPAddress();
                        if (IsIPAddressValid(ip))
                        {
                            // SetTimerForCurrentMode restarts the stopped timer at the 5-second
                            // Pinger interval.
                            NetworkMonitor.IPAddress = ip;
                            Mode = NetworkCheckingMode.Pinger;
                            SetTimerForCurrentMode();

                            if (NetworkAvailable != null)
                                NetworkAvailable(new EventArgs());
                        }
                        else
                            _mainTimer.Start();
                    }
                    break;
            }
        }

        /// <summary>
        /// Works as a one-shot: the timer stops itself before pinging, and SetupSendCheckTimer must
        /// be called to arm it again.
        /// </summary>
        private static void SendCheckTimer_Tick(object sender, EventArgs e)
        {
            // prova a spedire un ping
            SetupSendCheckTimer(false);
            Ping();
        }

        /// <summary>
        /// Reached when no ResetTimers call came within 20 seconds of a ping; polling stays stopped
        /// until ResetTimers(true) or StartMonitoring restarts the main timer.
        /// </summary>
        private static void AliveKeeperCheckTimer_Tick(object sender, EventArgs e)
        {
            // no response last keepalive send...
                _serverOnline = false;
                SetupKeepAliveCheckTimer(false);
                _mainTimer.Stop();
                Core.Reconnect();
        }
        #endregion
    }
}
