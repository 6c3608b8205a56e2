// CTI server stand-in, start: CtiServer.exe [port (default 8081)] [users file (default users.json beside the exe)] [web-API port (default 8090)]
// It also starts the web-API stand-in on its own port, which keeps the calls this PBX finished as call history.
using System;
using System.IO;
using System.Threading;
using BridaTix.Stubs.WebApi;

namespace BridaTix.Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
            string users = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.json");
            var server = new CtiServer(users);
            var api = new WebApiServer(args.Length > 2 ? int.Parse(args[2]) : 8090, users);
            server.CallEnded = (caller, called, date, seconds, busy) => api.AddCall(caller, called, date, seconds, busy);
            api.Start();
            server.Start(port);
            Console.WriteLine("CTI stand-in listening on 127.0.0.1:" + server.Port + ", web-API stand-in on http://127.0.0.1:" + api.Port + "/api.php, users from " + users);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
