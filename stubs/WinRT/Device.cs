// Stand-in for the phone OS: device information and the mobile network's data classes, as this machine reports them.
using System;
using System.IO;

namespace Windows.Security.ExchangeActiveSyncProvisioning
{
    public sealed class EasClientDeviceInformation
    {
        /// <summary>The machine's id (/etc/machine-id), else one derived from its name.</summary>
        public Guid Id
        {
            get
            {
                Guid id;
                if (File.Exists("/etc/machine-id") && Guid.TryParse(File.ReadAllText("/etc/machine-id").Trim(), out id))
                    return id;
                return new Guid(global::System.Security.Cryptography.MD5.HashData(global::System.Text.Encoding.UTF8.GetBytes(Environment.MachineName)));
            }
        }

        public string OperatingSystem { get { return Environment.OSVersion.Platform.ToString(); } }

        public string SystemManufacturer
        {
            get { return File.Exists("/sys/class/dmi/id/sys_vendor") ? File.ReadAllText("/sys/class/dmi/id/sys_vendor").Trim() : "Unknown"; }
        }

        public string SystemProductName { get { return Environment.MachineName; } }
    }
}

namespace Windows.Networking.Connectivity
{
    [Flags]
    public enum WwanDataClass : uint
    {
        None = 0, Gprs = 1, Edge = 2, Umts = 4, Hsdpa = 8, Hsupa = 16, LteAdvanced = 32,
        Cdma1xRtt = 65536, Cdma1xEvdo = 131072, Cdma1xEvdoRevA = 262144,
        Cdma3xRtt = 1048576, Cdma1xEvdoRevB = 2097152, Custom = 2147483648
    }
}
