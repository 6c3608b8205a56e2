using System.Linq;
using System.Net.NetworkInformation;

namespace BridaTix.Common
{
    public static class NetworkUtility
    {
        /// <summary>
        /// True when a network interface other than loopback or tunnel is up.
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable() && NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                n.OperationalStatus == OperationalStatus.Up &&
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
        }
    }
}
