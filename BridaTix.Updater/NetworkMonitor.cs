/*
 * Polls on a DispatcherTimer every two seconds to find the host's public IP address. Each tick
 * checks local network availability and, if it is up, posts an empty request to an IP provider. A
 * valid reply is stored in IPAddress and NetworkAvailable is raised with Skipped false. After
 * MAX_LOOPS_MONITOR ticks without a valid address, the timer stops and the event is raised with
 * Skipped true. StartMonitoring must run first, since it resets IPAddress and creates the timer,
 * and all state is static and shared.
 */
namespace BridaTix.Updater
{
    using System;
    using System.Net;
    using System.Configuration;
    using System.Text;
    using System.Net.NetworkInformation;
    using System.Windows.Threading;
    using BridaTix.Common;

    /// <summary>
    /// Skipped is true when monitoring gave up without a valid address, and false when one was
    /// found.
    /// </summary>
    public class NetworkCheckEventArgs : EventArgs
    {
        #region Properties

        public bool Skipped { get; set; }

        #endregion
    }

    public static class NetworkMonitor
    {
        #region Constants

        /// <summary>
        /// Indirizzo dell'IP Provider
        /// </summary>
        private const string IP_PROVIDER_URL = "https://api.provider.example/......api/myipaddress.php";

        /// <summary>
        /// Failed ticks allowed before giving up; with the two-second interval this is about four
        /// seconds plus request time.
        /// </summary>
        private const int MAX_LOOPS_MONITOR = 2;

        #endregion

        #region Fields
        /// <summary>
		/// NetworkMonitor timer interval
		/// </summary>
		private static TimeSpan NETWORKSEARCH_TIMER_INTERVAL = new TimeSpan(0, 0, 2);

		private static DispatcherTimer _mainTimer;

        private static bool _serverOnline;
        private static int _loops = 0;

        #endregion

        #region Properties

        public static string IPAddress { get; set; }

        /// <summary>
        /// Stato delle richieste API
        /// </summary>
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


        public static bool ServerConnected
        {
            get
            {
                return IsIPAddressValid(IPAddress);
            }
        }

        #endregion

        #region Methods - Setup

        private static void SetupTimer()
        {
            // Setup del Timer
            _mainTimer = new DispatcherTimer();
            _mainTimer.Tick += NetworkMonitorTimer_Tick;
            _mainTimer.Interval = NETWORKSEARCH_TIMER_INTERVAL;
            _mainTimer.Start();
        }

        #endregion

        

        /// <summary>
        /// Calcola l'indirizzo IP pubblico dell'host
        /// </summary>
        private static string GetIPAddress()
        {
            string ipAddress = "0.0.0.0";
            try
            {
                // parameters
                string URI = ConfigurationManager.AppSettings["IPProviderUrl"] ?? IP_PROVIDER_URL;
                // build the web request obj
                var req = (HttpWebRequest)WebRequest.Create(URI);
                req.KeepAlive = false;
                req.ProtocolVersion = HttpVersion.Version10;
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded"; // POST vuota

                // disattivo proxy
                req.Proxy = null;

                // set encoding for the request
                byte[] bytes = Encoding.ASCII.GetBytes("");
                // The body is empty, so Content-Length is zero and the write sends nothing.
                req.ContentLength = bytes.Length;
                System.IO.Stream os = req.GetRequestStream();

                os.Write(bytes, 0, bytes.Length); // Push it out there
                os.Close();

                // render the response
                var resp = (HttpWebResponse)req.GetResponse();
                var sr = new System.IO.StreamReader(resp.GetResponseStream());
                ipAddress = sr.ReadToEnd();
                sr.Close();
                resp.Close();

                if (!string.IsNullOrEmpty(ipAddress) && ipAddress.Contains("YOURIP="))
                {
                    ipAddress = ipAddress.Replace("YOURIP=", "");
                }
            }
            catch (System.Exception)
            {
            }

            return ipAddress;
        }

        private static bool IsIPAddressValid(string ipAddress)
        {
            return !String.IsNullOrEmpty(ipAddress) && ipAddress != "0.0.0.0";
        }

        #region Pubblic Methods

        /// <summary>
        /// Metodo di avvio di NetworkMonitor.
        /// </summary>
        public static void StartMonitoring()
        {
            // Resetting the address keeps ServerConnected false until a tick succeeds.
            IPAddress = "0.0.0.0";
            SetupTimer();
        }

        #endregion

        #region Event Handling

        private static void NetworkMonitorTimer_Tick(object sender, EventArgs e)
		{
            if (NetworkUtility.IsNetworkAvailable())
            {
                // The request blocks the dispatcher thread, so the timer is stopped while it runs.
                _mainTimer.Stop();
                string ip = GetIPAddress();
                if (IsIPAddressValid(ip))
                {
                    IPAddress = ip;
                    if (NetworkAvailable != null)
                    {
                        NetworkAvailable(new NetworkCheckEventArgs() { Skipped = false });
                    }
                    // Returning here skips the loop counter, so success never counts toward the
                    // limit, and the timer stays stopped.
                    return;
                }
                // After an invalid reply polling resumes, and execution falls through so this tick
                // still counts as a failure.
                _mainTimer.Start();
            }

            // Counts every tick without a valid address, whether the network was down or the reply
            // was invalid.
            _loops++;
            if (_loops >= MAX_LOOPS_MONITOR)
            {
                _mainTimer.Stop();
                if (NetworkAvailable != null)
                {
                    NetworkAvailable(new NetworkCheckEventArgs() { Skipped = true });
                }
            }
		}

        #region Event handling

        /// <summary>
        /// control available
        /// </summary>
        public static event NetworkAvailableHandler NetworkAvailable;

        #endregion

        #endregion
    }

}
