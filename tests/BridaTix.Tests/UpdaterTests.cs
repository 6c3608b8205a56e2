using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Stubs.WebApi;
using BridaTix.Updater;
using Xunit;

namespace BridaTix.Tests
{
    /// <summary>
    /// Drives the updater's classes as its window does, against the web-API stand-in announcing a
    /// newer version and serving its installer.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly string _users = Path.GetTempFileName();
        private readonly string _installer = Path.GetTempFileName();
        private readonly string _apiUrl;
        private readonly WebApiServer _server;

        public UpdaterTests()
        {
            int port = WebApiFixture.FreePort();
            _apiUrl = "http://127.0.0.1:" + port + "/api.php";
            File.WriteAllText(_users, "[]");
            // 3 << 20 is 3,145,728 bytes, with values cycling from 0 to 255 through the byte cast.
            File.WriteAllBytes(_installer, Enumerable.Range(0, 3 << 20).Select(i => (byte)i).ToArray());
            _server = new WebApiServer(port, _users) { LatestVersion = "2.0.0.0", InstallerPath = _installer };
            _server.Start();
            WebApiFixture.SetAppSetting("ApiUrl", _apiUrl);
        }

        public void Dispose()
        {
            _server.Stop();
            File.Delete(_users);
            File.Delete(_installer);
        }

        /// <summary>Runs GetLatestVersion as the window does.</summary>
        private static JSONAPILatestVersion FetchLatestVersion()
        {
            return new UpdaterManager { PortSocket = 8081 }.GetLatestVersion("Win32NT.10.0");
        }

        [Fact]
        public void NewerVersionsCompareAboveOlderAndEqualOnes()
        {
            Func<string, BridaTixVersion> version = v => new BridaTixVersion { Version = v };

            Assert.True(version("2.0.0.0").CompareTo(version("1.0.0.0")) > 0);
            // "1.10" ranks above "1.9", so versions are compared part by part as numbers, not as
            // strings.
            Assert.True(version("1.10").CompareTo(version("1.9")) > 0);
            Assert.Equal(0, version("1.0.0.0").CompareTo(version("1.0.0.0")));
        }

        [Fact]
        public void LatestVersionIsFetchedAndItsInstallerDownloadedWithProgressUpTo100()
        {
            JSONAPILatestVersion latest = FetchLatestVersion();
            Assert.Equal("2.0.0.0", latest.Version);
            // The download link is the API URL with api.php replaced by download/ and the
            // installer's file name.
            Assert.Equal(_apiUrl.Replace("api.php", "download/" + Path.GetFileName(_installer)), latest.DownloadLink);
            var progress = new List<int>();
            string downloaded = null;
            var downloader = new FileDownloader();
            downloader.DownloadProgress += e => progress.Add(e.Percentage);
            downloader.DownloadFinished += e => downloaded = e.InstallUrl;

            downloader.DownloadFile(latest.DownloadLink);

            // Progress must end at 100, and the saved file keeps the installer's name and full
            // length.
            Assert.Equal(100, progress.Last());
            Assert.Equal(Path.GetFileName(_installer), Path.GetFileName(downloaded));
            Assert.Equal(new FileInfo(_installer).Length, new FileInfo(downloaded).Length);
            File.Delete(downloaded);
        }

        [Fact]
        public void LatestVersionIsNullWhenTheApiCannotBeReached()
        {
            // With the server stopped, GetLatestVersion returns null instead of throwing.
            _server.Stop();

            Assert.Null(FetchLatestVersion());
        }

        [Fact]
        public async Task ADownloadThatCannotBeWrittenEndsWithoutFinishing()
        {
            string link = FetchLatestVersion().DownloadLink;
            string destination = Path.Combine(FileDownloader.GetTempPath("CydeNiaTemp"), Path.GetFileName(_installer));
            bool finished = false;
            var downloader = new FileDownloader();
            downloader.DownloadFinished += e => finished = true;

            // the installer of an earlier download still holds its file
            using (new FileStream(destination, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // The download runs on the thread pool with a 20-second limit, so a hang fails the
                // test. Awaiting it rethrows any exception, so DownloadFile must end without
                // throwing.
                Task download = Task.Run(() => downloader.DownloadFile(link));
                Assert.Same(download, await Task.WhenAny(download, Task.Delay(20000)));
                await download;
            }
            Assert.False(finished);
            File.Delete(destination);
        }

        [Fact]
        public void AnAsyncRequestIsAnsweredAndOneWhoseConnectionDropsIsOnlyLogged()
        {
            var manager = new UpdaterManager { PortSocket = 8081 };
            var answered = new ManualResetEventSlim();
            APIMessageReceivedEventArgs received = null;
            manager.ReceivedMessage += e => { received = e; answered.Set(); };
            var request = new JSONAPIGetLatestVersionRequest { OSVersion = "Win32NT.10.0" };
            // This listener accepts the first request's connection and closes it at once; ApiUrl
            // is restored before the second request.
            var dropping = new TcpListener(IPAddress.Loopback, 0);
            dropping.Start();
            WebApiFixture.SetAppSetting("ApiUrl", "http://127.0.0.1:" + ((IPEndPoint)dropping.LocalEndpoint).Port + "/api.php");
            manager.SendRequestAsync(request);
            dropping.AcceptTcpClient().Close();
            dropping.Stop();
            WebApiFixture.SetAppSetting("ApiUrl", _apiUrl);

            manager.SendRequestAsync(request);

            // Only the second request raises ReceivedMessage, carrying the advertised version.
            Assert.True(answered.Wait(10000));
            Assert.Equal("2.0.0.0", ((JSONAPIGetLatestVersionResponse)received.Content).Body.Version);
        }

        [Fact]
        public void TheNetworkMonitorRaisesNetworkAvailableOnceAndStops()
        {
            // Setting the private static interval to 100 ms lets the 2-second wait below cover
            // many timer ticks.
            typeof(NetworkMonitor).GetField("NETWORKSEARCH_TIMER_INTERVAL", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, TimeSpan.FromMilliseconds(100));
            Dispatcher dispatcher = null;
            var ready = new ManualResetEventSlim();
            // A background thread runs its own dispatcher, and StartMonitoring is queued onto it.
            new Thread(() => { dispatcher = Dispatcher.CurrentDispatcher; ready.Set(); Dispatcher.Run(); }) { IsBackground = true }.Start();
            ready.Wait();
            // Each run sets the IP provider URL, records the Skipped flag of every
            // NetworkAvailable event for 2 seconds, then unsubscribes.
            Func<string, List<bool>> monitor = ipProviderUrl =>
            {
                WebApiFixture.SetAppSetting("IPProviderUrl", ipProviderUrl);
                var events = new List<bool>();
                NetworkAvailableHandler record = e => events.Add(e.Skipped);
                NetworkMonitor.NetworkAvailable += record;
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(NetworkMonitor.StartMonitoring));
                Thread.Sleep(2000);
                NetworkMonitor.NetworkAvailable -= record;
                return events;
            };

            // no address: the lookup is skipped once; then an address: the network is available once
            Assert.Equal(new List<bool> { true }, monitor("http://127.0.0.1:" + WebApiFixture.FreePort() + "/myipaddress.php"));
            Assert.Equal(new List<bool> { false }, monitor(_apiUrl.Replace("api.php", "myipaddress.php")));
            dispatcher.InvokeShutdown();
        }
    }
}
