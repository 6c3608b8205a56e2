using System.Net.NetworkInformation;

namespace BridaTix.Common
{
    public static class NetworkUtility
    {
        /// <summary>
        /// True when the system reports a network connection (an interface up other than loopback or
        /// tunnel; Mono also counts loopback on a machine that has only that).
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
