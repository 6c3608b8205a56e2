// CTI server stand-in, start: CtiServer.exe [port (default 8081)] [users file (default users.json beside the exe)]
using System;
using System.IO;
using System.Threading;

namespace BridaTix.Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
            string users = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.json");
            var server = new CtiServer(users);
            server.Start(port);
            Console.WriteLine("CTI stand-in listening on 127.0.0.1:" + server.Port + ", users from " + users);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
