// Stands for Nuance.Him.Environment.Client (the vendor library that reads the workstation's identity
// and its installed security products). This stand-in reads what .NET can read on any system: the
// network identity, the OS version and, on Windows, the machine GUID. Hardware serial numbers and
// the security-product list need the vendor's inventory code and stay empty (null / no products).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Solridex.ShadowSync.Model;

namespace Nuance.Him.Environment.Client
{
    public class SecurityProductData
    {
        public string Name { get; set; }

        public SecurityDataType ProductType { get; set; }

        public bool? UpToDate { get; set; }

        public bool? Enabled { get; set; }
    }

    public static class ClientEnvironment
    {
        public static IEnumerable<SecurityProductData> SecurityProductData => Enumerable.Empty<SecurityProductData>();

        private static NetworkInterface ActiveInterface =>
            NetworkInterface.GetAllNetworkInterfaces()
                            .FirstOrDefault(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback);

        public static string MacAddress => ActiveInterface?.GetPhysicalAddress().ToString();

        public static string IPv4Address =>
            ActiveInterface?.GetIPProperties().UnicastAddresses
                           .FirstOrDefault(i => i.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString();

        public static string DomainName => IPGlobalProperties.GetIPGlobalProperties().DomainName;

        public static string FullyQualifiedDomainName => Dns.GetHostEntry(string.Empty).HostName;

        public static string WindowsMachineGuid =>
            OperatingSystem.IsWindows()
                ? Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null) as string
                : null;

        public static string WindowsSerialNumber => null;

        public static string WindowsVersion => System.Environment.OSVersion.VersionString;

        public static string CpuId => null;

        public static string BiosSerialNumber => null;

        public static string MotherboardSerialNumber => null;
    }
}
