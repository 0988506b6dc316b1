/*
 * Returns the first IPv4 unicast address of any network interface that is up and not loopback, or
 * the loopback literal when none exists.
 */
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using LanriZo.Plumbing.Services;

[assembly: Xamarin.Forms.Dependency(typeof(IPAddressManager))]

namespace LanriZo.Plumbing.Services
{
    /// <summary>
    /// This device's IPv4 address, the loopback address when it has no other.
    /// </summary>
    public class IPAddressManager : IIPAddressManager
    {
        public string GetIPAddress()
        {
            // The order follows the OS's interface list, so with several interfaces up the first
            // one listed wins; IPv6 addresses are skipped.
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return address != null ? address.ToString() : "127.0.0.1";
        }
    }
}
