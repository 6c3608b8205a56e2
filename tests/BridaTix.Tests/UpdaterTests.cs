using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _apiUrl = "http://127.0.0.1:" + port + "/api.php";
            File.WriteAllText(_users, "[]");
            File.WriteAllBytes(_installer, Enumerable.Range(0, 3 << 20).Select(i => (byte)i).ToArray());
            _server = new WebApiServer(port, _users) { LatestVersion = "2.0.0.0", InstallerPath = _installer };
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
            File.Delete(_users);
            File.Delete(_installer);
        }

        /// <summary>
        /// Runs GetLatestVersion as the window does, in an AppDomain whose config file gives the
        /// ApiUrl setting (Mono reads a process's config once and ignores RefreshSection).
        /// </summary>
        public class LatestVersionFetcher : MarshalByRefObject
        {
            public string[] Fetch()
            {
                var latest = new UpdaterManager { PortSocket = 8081 }.GetLatestVersion("Win32NT.10.0");
                return latest == null ? null : new[] { latest.Version, latest.DownloadLink };
            }
        }

        private string[] FetchLatestVersion()
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings><add key=\"ApiUrl\" value=\"" + _apiUrl + "\" /></appSettings></configuration>");
            var domain = AppDomain.CreateDomain("updater", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                return ((LatestVersionFetcher)domain.CreateInstanceAndUnwrap(typeof(LatestVersionFetcher).Assembly.FullName, typeof(LatestVersionFetcher).FullName)).Fetch();
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        [Fact]
        public void LatestVersionIsFetchedFromTheWebApi()
        {
            Assert.Equal(new[] { "2.0.0.0", _apiUrl.Replace("api.php", "download/" + Path.GetFileName(_installer)) }, FetchLatestVersion());
        }

        [Fact]
        public void NewerVersionsCompareAboveOlderAndEqualOnes()
        {
            Func<string, BridaTixVersion> version = v => new BridaTixVersion { Version = v };

            Assert.True(version("2.0.0.0").CompareTo(version("1.0.0.0")) > 0);
            Assert.True(version("1.10").CompareTo(version("1.9")) > 0);
            Assert.Equal(0, version("1.0.0.0").CompareTo(version("1.0.0.0")));
        }

        [Fact]
        public void InstallerIsDownloadedWithProgressUpTo100()
        {
            var progress = new List<int>();
            string downloaded = null;
            var downloader = new FileDownloader();
            downloader.DownloadProgress += e => progress.Add(e.Percentage);
            downloader.DownloadFinished += e => downloaded = e.InstallUrl;

            downloader.DownloadFile(FetchLatestVersion()[1]);

            Assert.Equal(100, progress.Last());
            Assert.Equal(Path.GetFileName(_installer), Path.GetFileName(downloaded));
            Assert.Equal(new FileInfo(_installer).Length, new FileInfo(downloaded).Length);
            File.Delete(downloaded);
        }

        [Fact]
        public void LatestVersionIsNullWhenTheApiCannotBeReached()
        {
            _server.Stop();

            Assert.Null(FetchLatestVersion());
        }
    }
}
