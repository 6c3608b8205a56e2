using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BridaTix.Updater;
using Xunit;

namespace BridaTix.Tests
{
    /// <summary>
    /// Drives the updater's classes as its window does, against a loopback server that answers
    /// IMGetLatestVersion and serves the installer.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly HttpListener _server = new HttpListener();
        private readonly string _baseUrl;
        private readonly byte[] _installer = Enumerable.Range(0, 3 << 20).Select(i => (byte)i).ToArray();

        public UpdaterTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _baseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _server.Prefixes.Add(_baseUrl);
            _server.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_server.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _server.GetContext(); } catch (Exception) { return; }
                byte[] reply = _installer;
                if (ctx.Request.HttpMethod == "POST")
                {
                    string request = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    reply = Encoding.UTF8.GetBytes(request.Contains("\"action\":\"IMGetLatestVersion\"")
                        ? "{\"reply\":\"IMGetLatestVersion\",\"returnCode\":200,\"body\":{\"Version\":\"2.0.0.0\",\"DownloadLink\":\"" + _baseUrl + "setup.exe\"}}"
                        : "{\"reply\":\"Null\",\"returnCode\":400}");
                }
                ctx.Response.ContentLength64 = reply.Length;
                if (ctx.Request.HttpMethod != "HEAD")
                {
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                }
                ctx.Response.Close();
            }
        }

        public void Dispose() => _server.Close();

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
            File.WriteAllText(config, "<configuration><appSettings><add key=\"ApiUrl\" value=\"" + _baseUrl + "api.php\" /></appSettings></configuration>");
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
            Assert.Equal(new[] { "2.0.0.0", _baseUrl + "setup.exe" }, FetchLatestVersion());
        }

        [Fact]
        public void NewerVersionsCompareAboveOlderAndEqualOnes()
        {
            Func<string, BridaTixVersion> version = v => new BridaTixVersion { Version = v };

            Assert.True(version("2.0.0.0").CompareTo(version("1.0.0.0")) > 0);
            Assert.True(version("1.10").CompareTo(version("1.9")) > 0);
            Assert.Equal(0, version("1.0.0.0").CompareTo(version("1.0.0.0")));
            Assert.True(version("1.0.0.0").CompareTo(version("1.0.0.1")) < 0);
        }

        [Fact]
        public void InstallerIsDownloadedWithProgressUpTo100()
        {
            var progress = new List<int>();
            string downloaded = null;
            var downloader = new FileDownloader();
            downloader.DownloadProgress += e => progress.Add(e.Percentage);
            downloader.DownloadFinished += e => downloaded = e.InstallUrl;

            downloader.DownloadFile(_baseUrl + "setup.exe");

            Assert.Equal(100, progress.Last());
            Assert.Equal("setup.exe", Path.GetFileName(downloaded));
            Assert.Equal(_installer.Length, new FileInfo(downloaded).Length);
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
