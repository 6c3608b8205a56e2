// Starts the web-API stand-in (WebApiServer) on 127.0.0.1 until Enter is pressed or the process is stopped.
// Usage: BridaTix.WebApi.exe [--port 8090] [--users stubs/users.json] [--version 1.0.0.0] [--installer path/to/setup.exe]
using System;
using System.Collections.Generic;
using System.Threading;

namespace BridaTix.Stubs.WebApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string> { { "--port", "8090" }, { "--users", "stubs/users.json" } };
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i]] = args[i + 1];
            WebApiServer server = new WebApiServer(int.Parse(options["--port"]), options["--users"]);
            if (options.ContainsKey("--version"))
                server.LatestVersion = options["--version"];
            if (options.ContainsKey("--installer"))
                server.InstallerPath = options["--installer"];
            server.Start();
            Console.WriteLine("Web-API stand-in on http://127.0.0.1:{0}/api.php", server.Port);
            if (Console.In.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            server.Stop();
        }
    }
}
