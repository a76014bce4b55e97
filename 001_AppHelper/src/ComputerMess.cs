/*
 * Reads machine identity strings. Most come from WMI classes (processor, logical disk, network
 * adapter configuration, computer system, video, sound and base board); the IP address and host
 * name come from DNS, and the machine name from Environment. Getters that loop over every instance
 * return the last one's value, while the disk, MAC and IP getters stop at their first match. With
 * no instance, every WMI getter returns an empty string. NoInlining keeps each getter as its own
 * method frame.
 */
using System;
using System.Management;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class ComputerMess
    {
        // 获取CPUID的方法    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCPUID()
        {
            string strCPUID = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_Processor");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // A null ProcessorId makes ToString throw. With several processors, the last one's
                // value is returned.
                strCPUID = queryObj["ProcessorId"].ToString();
            }
            return strCPUID;
        }

        // 获取磁盘ID的方法  
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDiskSerialNumber()
        {
            string serialNumber = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_LogicalDisk");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // This is the volume serial of the first logical disk that has one, not a drive
                // hardware serial.
                if (queryObj["VolumeSerialNumber"] != null)
                {
                    serialNumber = queryObj["VolumeSerialNumber"].ToString();
                    break;
                }
            }
            return serialNumber;
        }

        // 获取MAC地址的方法


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMacAddress()
        {
            string strMacAddress = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // 这里只获取第一个Mac的，可以根据实际情况修改  
                if (queryObj["MacAddress"] != null)
                {
                    strMacAddress = queryObj["MacAddress"].ToString();
                    break;
                }
            }
            return strMacAddress;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetIPAddress()
        {
            string strIpAddress = "";
            System.Net.IPAddress[] addresslist = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress ipaddress in addresslist)
            {
                // InterNetwork is the IPv4 family, so the first IPv4 address of the host is
                // returned and IPv6 addresses are passed over.
                if (ipaddress.AddressFamily.ToString() == "InterNetwork")
                {
                    strIpAddress = ipaddress.ToString();
                    break;
                }
            }
            return strIpAddress;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUserName()
        {
            // Returns the DNS host name, not a user account name.
            return System.Net.Dns.GetHostName();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetComputerName()
        {
            // Environment.MachineName is the NetBIOS name, which can differ from the DNS host
            // name.
            return Environment.MachineName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSystemType()
        {
            ManagementClass mc = new ManagementClass("Win32_ComputerSystem");
            string systemtype = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                systemtype = mo["SystemType"].ToString();
            }
            return systemtype;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPhysicalMemory()
        {
            ManagementClass mc = new ManagementClass("Win32_ComputerSystem");
            string physicalmemory = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                // TotalPhysicalMemory is a count of bytes, returned as its decimal string.
                physicalmemory = mo["TotalPhysicalMemory"].ToString();
            }
            return physicalmemory;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetVideoPNPID()
        {
            ManagementClass mc = new ManagementClass("Win32_VideoController");
            string videopnpid = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                // With several adapters, the last one's PNPDeviceId is returned.
                videopnpid = mo["PNPDeviceId"].ToString();
            }
            return videopnpid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSoundPNPID()
        {
            ManagementClass mc = new ManagementClass("Win32_SoundDevice");
            string soundpnpid = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                soundpnpid = mo["PNPDeviceId"].ToString();
            }
            return soundpnpid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCPUVersion()
        {
            ManagementClass mc = new ManagementClass("Win32_Processor");
            string cpuversion = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                cpuversion = mo["Version"].ToString();
            }
            return cpuversion;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCPUName()
        {
            ManagementClass mc = new ManagementClass("Win32_Processor");
            string cpuname = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                cpuname = mo["Name"].ToString();
            }
            return cpuname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCPUManufacturer()
        {
            ManagementClass mc = new ManagementClass("Win32_Processor");
            string cpumanufacturer = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                cpumanufacturer = mo["Manufacturer"].ToString();
            }
            return cpumanufacturer;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBoardManufacturer()
        {
            ManagementClass mc = new ManagementClass("Win32_BaseBoard");
            string boardmanufacturer = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                boardmanufacturer = mo["Manufacturer"].ToString();
            }
            return boardmanufacturer;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBoardID()
        {
            ManagementClass mc = new ManagementClass("Win32_BaseBoard");
            string boardid = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                boardid = mo["Product"].ToString();
            }
            return boardid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBoardType()
        {
            ManagementClass mc = new ManagementClass("Win32_BaseBoard");
            string boardtype = "";
            foreach (ManagementObject mo in mc.GetInstances())
            {
                // Convert.ToString turns a null Model into an empty string, where the other
                // getters' ToString would throw.
                boardtype = Convert.ToString(mo["Model"]);
            }
            return boardtype;
        }
    }
}
