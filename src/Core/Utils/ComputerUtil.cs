/*
 * Builds two identification strings for the host: one from the IPv4 addresses of Ethernet-type
 * network interfaces, the other from the MAC addresses of IP-enabled adapters that WMI reports.
 * Both methods join every match with no separator. A machine with two qualifying entries therefore
 * yields one long string, and a machine with none yields an empty string. The two methods share no
 * state and can be called in any order.
 */
using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace AlneVel.Core.Utils
{
    public class ComputerUtil
    {

        public static string getNetworkMax()
        {
            NetworkInterface[] fNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            string fAddress = String.Empty;
            // Only interfaces typed as Ethernet are read, and their operational status is not
            // checked. A disconnected Ethernet port still contributes whatever IPv4 address it
            // holds, while wireless interfaces contribute nothing.
            foreach (NetworkInterface item in fNetworkInterfaces)
            {
                //Wireless80211、Ethernet
                if (item.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    IPInterfaceProperties fIPInterfaceProperties = item.GetIPProperties();
                    UnicastIPAddressInformationCollection fUnicastIPAddressInformationCollection = fIPInterfaceProperties.UnicastAddresses;
                    foreach (UnicastIPAddressInformation fUnicastIPAddressInformation in fUnicastIPAddressInformationCollection)
                    {
                        // Only IPv4 addresses are kept, and all matches are joined with no
                        // separator.
                        if (fUnicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                            fAddress += fUnicastIPAddressInformation.Address.ToString();
                    }
                }
            }
            return fAddress;
        }

        public static string GetMacAddress()
        {
            // Each instance of this WMI class is one adapter configuration, and every instance is
            // visited in the loop below.
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            string macAddress = string.Empty;
            foreach (ManagementObject mo in moc)
            {
                string serviceName = mo["ServiceName"] as string;
                var isEnabled = (bool)mo["IPEnabled"];
                if (!isEnabled)
                {
                    // Each management object is disposed on every path through the loop body,
                    // including both early continues.
                    mo.Dispose();
                    continue;
                }

                // The service name is lowercased and tested by substring, so a name that contains
                // any listed fragment anywhere is skipped.
                if (serviceName.ToLower().Contains("vmnetadapter")
                    || serviceName.ToLower().Contains("ppoe")
                    || serviceName.ToLower().Contains("bthpan")
                    || serviceName.ToLower().Contains("tapvpn")
                    || serviceName.ToLower().Contains("ndisip")
                    || serviceName.ToLower().Contains("sinforvnic"))
                {
                    mo.Dispose();
                    continue;
                }

                // An adapter with no MACAddress adds nothing. Two adapters with 17-character
                // addresses give a 34-character result.
                macAddress += mo["MACAddress"] == null ? "" : mo["MACAddress"].ToString();

                mo.Dispose();
            }
            moc.Dispose();
            mc.Dispose();

            return macAddress;
        }

    }
}
