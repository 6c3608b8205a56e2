using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace BridaTix.Common.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// The address may be an IP or a host name; a name resolves to its first IPv4 address.
        /// </summary>
        public static IPEndPoint GetIPEndPoint(string address, int port)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(address, out ip))
            {
                ip = Dns.GetHostAddresses(address).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            }
            return new IPEndPoint(ip, port);
        }

        public static Socket CreateSocket()
        {
            return new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }
    }
}
