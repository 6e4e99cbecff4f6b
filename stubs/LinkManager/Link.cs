// Stand-in for the maker's LinkManager library, which can't be had here: only the member that
// Program calls, written from its caller.
using System.Linq;
using System.Net.NetworkInformation;

namespace LinkManager
{
    public class Link
    {
        /// <summary>
        /// True when this machine has a network connection up, which the setup's downloads need:
        /// an interface that is up and is neither loopback nor tunnel. This is the rule of
        /// NetworkInterface.GetIsNetworkAvailable(), asked of the interfaces themselves because
        /// Mono's GetIsNetworkAvailable() always answers true.
        /// </summary>
        public static bool hasRun()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
        }
    }
}
