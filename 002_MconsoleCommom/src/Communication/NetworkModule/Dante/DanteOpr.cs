/*
 * Wraps the native Dante library for device browsing, per-device routing sessions and a callback
 * listener, and keeps two chosen network adapter indices in Config\Config.xml. Much of the state
 * passes through process environment variables: LoadConfig and GetInformation write to them, while
 * SaveConfig and ListenCallback read from them. Each per-device operation first stops the
 * listener, then opens a routing handle with InitRouting, works through it and closes it in a
 * finally block when a handle was obtained, swallowing exceptions. Listener callbacks are
 * forwarded to the static DanteCallbackEvnet event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Linq;
using System.Xml;
using System.Text;

namespace Mconsole.Commom.Communication.NetworkModule.Dante
{
    /// <summary>
    /// Dante操作类
    /// </summary>
    public class DanteOpr
    {
        /// <summary>
        /// dante信息回调
        /// </summary>
        /// <param name="name"></param>
        /// <param name="IPaddr"></param>
        /// <param name="MACaddr"></param>
        /// <param name="type"></param>
        /// <param name="firmware"></param>
        /// <param name="location"></param>
        /// <param name="subnet"></param>
        /// <param name="dhcp"></param>
        /// <param name="link"></param>
        /// <param name="isAES70"></param>
        public delegate void DanteCallback(StringBuilder name, StringBuilder IPaddr, StringBuilder MACaddr, StringBuilder type, StringBuilder firmware,
                                           StringBuilder location, StringBuilder subnet, StringBuilder dhcp, StringBuilder link, StringBuilder isAES70);

        /// <summary>
        /// 网卡索引
        /// </summary>
        public static uint NetworkInterfaceIndex0 { get; set; } = 0;
        /// <summary>
        /// 网卡索引
        /// </summary>
        public static uint NetworkInterfaceIndex1 { get; set; } = 0;
        /// <summary>
        /// 回调事件
        /// </summary>
        public static event DanteCallback DanteCallbackEvnet;
        /// <summary>
        /// 配置文件
        /// </summary>
        public static string cfgxml = Environment.CurrentDirectory + "\\Config\\Config.xml";

        /// <summary>
        /// 开启监听
        /// </summary>
        public static void ListenCallback()
        {
            // Reads the device name from the devName environment variable and starts the listener
            // on the calling thread; a null value starts nothing.
            StartDanteListener(Environment.GetEnvironmentVariable("devName"));
        }

        /// <summary>
        /// 开启的listen的方法
        /// </summary>
        /// <param name="devName"></param>
        public static void StartListener(string devName)
        {
            //文件存在
            if (File.Exists(cfgxml))
            {
                //断开之前监听
                System.Threading.Thread.Sleep(500);
                //开启一个线程来绑定监听
                ThreadPool.QueueUserWorkItem(StartDanteListener, devName);
            }
        }

        /// <summary>
        /// Takes object so it can serve as a thread-pool work item; the previous native listener is
        /// stopped before a new one is started.
        /// </summary>
        private static void StartDanteListener(object dev)
        {
            if (null != dev)
            {
                StopListener();
                // Resolves to the native StartListener overload because a delegate is passed; the
                // int it returns is not checked.
                StartListener(dev.ToString(), (name, IPaddr, MACaddr, type, firmware, location, subnet, dhcp, link, isAES70) =>
                {
                    // The null check skips forwarding when no handler is attached, and the
                    // StringBuilder arguments are passed through exactly as received.
                    if (null != DanteCallbackEvnet)
                        DanteCallbackEvnet(name, IPaddr, MACaddr, type, firmware, location, subnet, dhcp, link, isAES70);
                }); //开始监听
            }
        }

        /// <summary>
        /// 获取网络信息
        /// </summary>
        /// <param name="devName"></param>
        public static void GetInformation(string devName)
        {
            // A null, empty or blank device name leaves the environment variables and the config
            // file untouched.
            if (string.IsNullOrWhiteSpace(devName))
            {
                return;
            }
            IntPtr routingHandle = IntPtr.Zero;
            try
            {
                //断开之前监听
                StopListener();
                routingHandle = InitRouting(devName);

                // Each native getter that returns null is replaced by a placeholder, so the
                // environment variables below always receive some text.
                string ip = GetIP() ?? "0.0.0.0";
                string mask = GetMask() ?? "255.0.0.0";
                string gateway = GetGateway() ?? "---";
                string dns = GetDNS() ?? "---";

                // The values are published as process environment variables for other code to
                // read; SaveConfig then rewrites the file but stores only the two adapter indices.
                Environment.SetEnvironmentVariable("IP", ip);
                Environment.SetEnvironmentVariable("subnet", mask);
                Environment.SetEnvironmentVariable("gateway", gateway);
                Environment.SetEnvironmentVariable("DNS", dns);

                SaveConfig(); //保存配置文件
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            finally
            {
                // InitRouting may have thrown before assigning, so the handle is cleaned up only
                // when one was actually obtained.
                if (routingHandle != IntPtr.Zero)
                    CleanUpRouting(routingHandle);
            }
        }

        /// <summary>
        /// 设置固定IP
        /// </summary>
        /// <param name="devName"></param>
        /// <param name="dhcp"></param>
        public static void SetDHCP(string devName, bool dhcp)
        {
            if (dhcp)
            {
                SetInformation(devName, "", "", "", "");
            }
            else
            {
                SetInformation(devName, "10.0.0.250", "255.0.0.0", "", "");
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="devName"></param>
        /// <param name="ip"></param>
        /// <param name="netmask"></param>
        /// <param name="dns"></param>
        /// <param name="gateway"></param>
        public static void SetInformation(string devName, string ip, string netmask, string dns, string gateway)
        {
            if (string.IsNullOrEmpty(devName))
            {
                return;
            }

            IntPtr routingHandle = IntPtr.Zero;
            try
            {
                // The listener is stopped first, as in every routing operation in this class, and
                // is not restarted afterwards.
                StopListener();
                routingHandle = InitRouting(devName);

                // SetDeviceName is called with the same name the session was opened for, and its
                // int result is ignored.
                SetDeviceName(routingHandle, devName);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            finally
            {
                if (routingHandle != IntPtr.Zero)
                    CleanUpRouting(routingHandle);
            }
        }

        /// <summary>
        /// 系统重启
        /// </summary>
        public static void SysReset(string devName)
        {
            if (string.IsNullOrEmpty(devName))
            {
                return;
            }

            IntPtr routingHandle = IntPtr.Zero;

            try
            {
                // Stops the listener, then opens and closes a routing session for the device with
                // nothing sent between the two steps.
                StopListener();

                routingHandle = InitRouting(devName);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            finally
            {
                if (routingHandle != IntPtr.Zero)
                    CleanUpRouting(routingHandle);
            }
        }

        /// <summary>
        /// 获取电脑网卡IP
        /// </summary>
        /// <param name="adapter"></param>
        /// <returns></returns>
        public static string GetNetworkInterfaceIP(NetworkInterface adapter)
        {
            IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
            // Adapters without a default gateway yield null; otherwise the first DNS-eligible IPv4
            // address is returned as text, or null if there is none.
            if (adapterProperties.GatewayAddresses.FirstOrDefault() != null)
            {
                foreach (UnicastIPAddressInformation ip in adapterProperties.UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                        && ip.IsDnsEligible)
                    {
                        return ip.Address.ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 安全寻找设备
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns></returns>
        public static string SafeBrowseDevices(IntPtr ptr)
        {
            try
            {
                // The two stored adapter indices select where to browse, and the native ANSI
                // result is copied into a managed string; any exception yields null.
                return Marshal.PtrToStringAnsi(BrowseDevices(NetworkInterfaceIndex0, NetworkInterfaceIndex1));
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 获取网卡
        /// </summary>
        /// <returns></returns>
        public static Dictionary<uint, NetworkInterface> GetNetworkInterface()
        {
            NetworkInterface[] msg = NetworkInterface.GetAllNetworkInterfaces();

            int index = 0;
            Dictionary<uint, NetworkInterface> NetworkInterfacesDictionary = new Dictionary<uint, NetworkInterface>();

            const string multicastAddr = "239.255.255.250";

            foreach (NetworkInterface nic in msg)
            {
                string ip_Addr = GetNetworkInterfaceIP(nic);
                bool StartWithMulticast = null != ip_Addr && ip_Addr.StartsWith(multicastAddr, StringComparison.Ordinal);  //UPNP 多拨地址

                // Keeps adapters that are up and are either Ethernet or carry the checked text in
                // their name, compared case-insensitively.
                if (nic.OperationalStatus == OperationalStatus.Up &&
                   (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                     nic.Name.IndexOf("hamachi", StringComparison.OrdinalIgnoreCase) >= 0)
                     && !StartWithMulticast)
                {
                    // Keys are dense and follow the enumeration order of the kept adapters, so if
                    // only the first and third adapters pass, they get keys 0 and 1.
                    NetworkInterfacesDictionary.Add((uint)index, nic);
                    index++;
                }
            }

            return NetworkInterfacesDictionary;
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public static void LoadConfig()
        {
            // Node lookups assume both index elements exist; a missing element or non-numeric text
            // makes LoadConfig throw.
            if (File.Exists(cfgxml))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(cfgxml);

                XmlNode node = doc.SelectSingleNode("Configuration");
                // If the root element is not Configuration, the indices keep their current values.
                if (null == node)
                {
                    return;
                }

                // The indices go both into the static properties used by SafeBrowseDevices and
                // into the environment variables that SaveConfig writes back.
                DanteOpr.NetworkInterfaceIndex0 = Convert.ToUInt32(node.SelectSingleNode("networkInterfaceIndex0").InnerText);
                DanteOpr.NetworkInterfaceIndex1 = Convert.ToUInt32(node.SelectSingleNode("networkInterfaceIndex1").InnerText);


                Environment.SetEnvironmentVariable("networkInterfaceIndex0", node.SelectSingleNode("networkInterfaceIndex0").InnerText);
                Environment.SetEnvironmentVariable("networkInterfaceIndex1", node.SelectSingleNode("networkInterfaceIndex1").InnerText);

            }
            else
            {
                // With no file, both indices default to 0 and SaveConfig creates the file from
                // these values.
                Environment.SetEnvironmentVariable("networkInterfaceIndex0", "0");
                Environment.SetEnvironmentVariable("networkInterfaceIndex1", "0");
                SaveConfig();
            }
        }
        /// <summary>
        /// 保存配置
        /// </summary>
        public static void SaveConfig()
        {
            // An existing file is updated in place from the environment variables, and any failure
            // while doing so, such as a missing element or an unset variable, is swallowed.
            if (File.Exists(cfgxml))
            {
                //存在
                XmlDocument doc = new XmlDocument();
                doc.Load(cfgxml);

                XmlNode node = doc.SelectSingleNode("Configuration");
                // A file whose root is not Configuration is left unchanged.
                if (null == node)
                {
                    return;
                }

                try
                {

                    node.SelectSingleNode("networkInterfaceIndex0").InnerText = Environment.GetEnvironmentVariable("networkInterfaceIndex0").ToString();
                    node.SelectSingleNode("networkInterfaceIndex1").InnerText = Environment.GetEnvironmentVariable("networkInterfaceIndex1").ToString();

                    doc.Save(cfgxml);
                }
                catch (Exception)
                {
                }
            }
            else
            {

                // A new file is written as plain text, and an unset variable concatenates as empty
                // text, producing an empty element.
                using (StreamWriter stream = File.CreateText(cfgxml))
                {
                    stream.WriteLine("<Configuration>");
                    stream.WriteLine("\t<networkInterfaceIndex0>" + Environment.GetEnvironmentVariable("networkInterfaceIndex0") + "</networkInterfaceIndex0>");
                    stream.WriteLine("\t<networkInterfaceIndex1>" + Environment.GetEnvironmentVariable("networkInterfaceIndex1") + "</networkInterfaceIndex1>");
                    stream.Write("</Configuration>");
                }
            }
        }


        /// <summary>
        /// 发现设备
        /// </summary>
        /// <param name="nic0">网卡IP地址</param>
        /// <param name="nic1">网卡IP地址</param>
        /// <returns></returns>
        [DllImport("Dante_API.dll")]
        public static extern IntPtr BrowseDevices(uint nic0, uint nic1);
        /// <summary>
        /// 初始化路由
        /// </summary>
        /// <param name="deviceName">设备名</param>
        /// <returns>路由指针</returns>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr InitRouting(string deviceName);
        /// <summary>
        /// 清除路由
        /// </summary>
        /// <param name="ptr"></param>
        [DllImport("Dante_API.dll")]
        public static extern void CleanUpRouting(IntPtr ptr);
        /// <summary>
        /// 获取设备名
        /// </summary>
        /// <param name="ptr"></param>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern string GetDeviceName(IntPtr ptr);
        /// <summary>
        /// 设置设备名称
        /// </summary>
        /// <param name="ptr"></param>
        /// <param name="name"></param>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern int SetDeviceName(IntPtr ptr, string name);
        /// <summary>
        /// 获取设备地址
        /// </summary>
        /// <param name="ptr"></param>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetAddress(IntPtr ptr);
        /// <summary>
        /// 开启监听
        /// </summary>
        /// <param name="devName"></param>
        /// <param name="cb"></param>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern int StartListener(string devName, DanteCallback cb);
        /// <summary>
        /// 关闭监听
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern void StopListener();
        /// <summary>
        /// 获取IP地址
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern string GetIP();
        /// <summary>
        /// 获取子网掩码
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern string GetMask();
        /// <summary>
        /// 获取网关
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern string GetGateway();
        /// <summary>
        /// 获取DNS
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern string GetDNS();
        /// <summary>
        /// 获取MAC地址
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern string GetMAC();
        /// <summary>
        /// 获取网口是否固定IP
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetStatic();
        /// <summary>
        /// 获取监听状态
        /// </summary>
        [DllImport("Dante_API.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetListenerRunning();
    }
}
