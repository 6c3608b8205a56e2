/*
 * Checks once for a newer client after the network comes up, then either installs it or starts the
 * installed client, and closes the window. The constructor shows a checking message and starts
 * NetworkMonitor. The first NetworkAvailable event sets _started and moves the work to a
 * thread-pool task, so later events do nothing. Update compares the web API's latest version for
 * this OS with the client's assembly version. When the latest is greater, it downloads and runs
 * the installer while showing progress in the window. The window closes when Update ends, whether
 * it installed, launched or threw.
 */
namespace BridaTix.Updater
{
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using BridaTix.Common.JSON;

    /// <summary>
    /// Runs the update once, on the first NetworkAvailable: asks the web API for the latest version,
    /// compares it with the installed client's assembly version, downloads and runs the installer
    /// when newer, else starts the client; then closes.
    /// </summary>
    public partial class UpdaterWindow : Window
    {
        private bool _started;

        public UpdaterWindow()
        {
            InitializeComponent();
            DataContext = new ProgressEventArgs() { Message = "Checking for updates..." };
            NetworkMonitor.NetworkAvailable += NetworkMonitor_NetworkAvailable;
            NetworkMonitor.StartMonitoring();
        }

        private void NetworkMonitor_NetworkAvailable(NetworkCheckEventArgs e)
        {
            // only the first event starts the update
            if (_started)
            {
                return;
            }
            _started = true;
            Task.Run(() => Update());
        }

        private void Update()
        {
            try
            {
                string clientPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ClientPath"] ?? "BridaTix.Client.exe");
                // For example Win32NT.10.0: the platform name, then the major and minor version.
                string osVersion = Environment.OSVersion.Platform + "." + Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor;
                // A missing client counts as version 0.0, so the web API's version is compared
                // against that.
                var installed = new BridaTixVersion() { SOName = osVersion, Version = File.Exists(clientPath) ? AssemblyName.GetAssemblyName(clientPath).Version.ToString() : "0.0", InstallUrl = clientPath };

                JSONAPILatestVersion latest = new UpdaterManager() { PortSocket = 8081 }.GetLatestVersion(osVersion);
                if (latest != null && new BridaTixVersion() { SOName = osVersion, Version = latest.Version, InstallUrl = latest.DownloadLink }.CompareTo(installed) > 0)
                {
                    var downloader = new FileDownloader();
                    // Progress is raised off the UI thread, so each report replaces DataContext
                    // through the Dispatcher.
                    downloader.DownloadProgress += progress => Dispatcher.Invoke(() => DataContext = progress);
                    downloader.DownloadFinished += downloaded => Process.Start(downloaded.InstallUrl);
                    downloader.DownloadFile(latest.DownloadLink);
                }
                else if (File.Exists(clientPath))
                {
                    Process.Start(clientPath);
                }
            }
            finally
            {
                Dispatcher.Invoke(Close);
            }
        }
    }
}
