/*
 * Reads the local machine's network identity, resolves remote MAC addresses through ARP, measures
 * reachability with ICMP pings and hands URLs to the shell. Every member is static and keeps no
 * state between calls. GetMacAddress first calls GetHostIP to decide whether the target is this
 * machine, and only falls back to an ARP request when it is not. Failures are turned into empty
 * strings, -1 or false rather than thrown, except in PingIPAsync and the OpenUrl pair.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Net.NetworkInformation;
using System.Linq;

using System.Threading.Tasks;
using System.Runtime.CompilerServices;
namespace AppHelper
{
    public class NetworkHelper
  {
        /// <summary>
        /// Native ARP lookup. The resolved hardware address is written into the low bytes of the
        /// 64-bit MacAddr, and a return value of 0 means success.
        /// </summary>
        [DllImport("Iphlpapi.dll")]
        private static extern int SendARP(Int32 DestIP, Int32 SrcIP, ref Int64 MacAddr, ref Int32 PhyAddrLen);
        /// <summary>
        /// Native Winsock parser that turns dotted IPv4 text into a 32-bit address in network byte
        /// order, which is the form SendARP expects.
        /// </summary>
        [DllImport("Ws2_32.dll")]
        private static extern Int32 inet_addr(string ip);

        /// <summary>
        /// 获取主机IP和MAC
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void GetHostIP(ref NetworkInfo info)
        {
            // A null argument is replaced by a fresh instance, which the caller receives through
            // the ref parameter.
            if (info == null)
                info = new NetworkInfo();
            // Any failure below, including indexing an empty adapter array when no non-loopback
            // interface is up, is swallowed, so info keeps whatever values it had before the call.
            try
            {
                NetworkInterface[] NetCardArray = NetworkInterface.GetAllNetworkInterfaces()
                    .Where((NetworkInterface ni) => ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .ToArray();
                NetworkInterface NetCard = NetCardArray[0];
                IPInterfaceProperties ipProperties = NetCard.GetIPProperties();
                // Only the first adapter supplies IP, and only its first IPv4 address is used;
                // IPv6 addresses are skipped.
                UnicastIPAddressInformation address = ipProperties.UnicastAddresses
                    .FirstOrDefault((UnicastIPAddressInformation ip) => ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                info.IP = address == null ? null : address.Address.ToString();
                // BitConverter.ToString gives upper-case, hyphen-separated text such as
                // "00-1A-2B-3C-4D-5E". This differs from the bare lower-case form that GetHostMAC
                // and the ARP branch of GetMacAddress return.
                info.MAC = NetCardArray.Select((NetworkInterface ni) => BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes()))
                    .FirstOrDefault();
                // Unlike IP, host_IP collects every IPv4 address from every kept adapter.
                info.host_IP = NetCardArray.SelectMany(ni => ni.GetIPProperties().UnicastAddresses)
                    .Where(ip => ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    .Select(ip => ip.Address).ToList();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// 获取主机MAC地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHostMAC(string ip)
        {
            try
            {
                // inet_addr turns the dotted text into the network-order integer that SendARP
                // takes as its destination.
                int st = inet_addr(ip);
                long mac = 0;
                //向IP对应的目标ARP请求IP对应的mac地址
                int res = SendARP(st, 0, ref mac, ref st);
                // Any nonzero ARP result is reported as an empty string rather than an exception.
                if (res != 0)
                    return "";
                // The long is split into bytes in memory order and the first six are taken, so MAC
                // bytes 00 1a 2b 3c 4d 5e become "001a2b3c4d5e".
                return string.Concat(BitConverter.GetBytes(mac).Take(6).Select(b => b.ToString("x2")));
            }
            catch (Exception)
            {

                return "";
            }

        }


        /// <summary>
        /// 获取主机MAC地址
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMacAddress(string RemoteIP)
        {
            // The host's own address is needed first, because ARP cannot resolve the local
            // machine's own MAC.
            NetworkInfo info = new NetworkInfo();
            GetHostIP(ref info);
            string ip = info.IP;
            // Loopback, or the first adapter's IPv4 address, is answered from adapter data in the
            // hyphenated format. Any other address goes through ARP and comes back without
            // separators.
            if (RemoteIP.Equals("127.0.0.1") || RemoteIP.Equals(ip))
            {
                return info.MAC;
            }
            else
            {
                try
                {
                    int st = inet_addr(RemoteIP);
                    Int64 mac = 0;
                    int res = SendARP(st, 0, ref mac, ref st);
                    if (res != 0)
                        return "";
                    return string.Concat(BitConverter.GetBytes(mac).Take(6).Select(b => b.ToString("x2")));
                }
                catch (Exception)
                {

                    return "";
                }

            }

        }
        /// <summary>
        /// Returns the round-trip time in milliseconds of the first successful ping, or -1 after
        /// the retries run out or on any exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<long> GetPingDelayAsync(string host)
        {
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;
                // The first three attempts use 120 ms. When the third attempt fails, the timeout
                // is raised to 1000 ms, so the fourth and last attempt waits longer.
                int timeout = 120;

                byte[] buffer = Encoding.Default.GetBytes("Delay");
                int tryTimes = 0;
                while (true)
                {
                    PingReply reply;
                    tryTimes++;
                    reply = await pingSender.SendPingAsync(host, timeout, buffer, options);
                    if (reply.Status == IPStatus.Success)
                        return reply.RoundtripTime;

                    // Trace: attempts 1 to 3 fail at 120 ms, which sets timeout to 1000 when
                    // tryTimes is 3. Attempt 4 then fails, tryTimes becomes 4 (greater than 3),
                    // and the loop exits to return -1.
                    if (tryTimes > 3)
                        break;
                    if (tryTimes > 2)
                        timeout = 1000 ;
                }

                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Makes up to four synchronous attempts, each with the same timeout, and returns true on
        /// the first success. Exhausted attempts or any exception give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static  bool PingIP(string ipAddress, int timeout = 1000)
        {
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;

                byte[] buffer = Encoding.Default.GetBytes("Web2017");
                int tryTimes = 0;
                while (true)
                {
                    PingReply reply;
                    tryTimes++;
                    reply = pingSender.Send(ipAddress, timeout, buffer, options);
                    if (reply.Status == IPStatus.Success)
                        return true;

                    if (tryTimes > 3)
                        break;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 异步 PING IP地址
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<PingReply> PingIPAsync(string ipAddress, int timeout = 500)
        {
            // There is no exception handling here, so invalid hosts or network errors reach the
            // caller. A non-success status is returned as a reply rather than raised as an error.
            Ping pingSender = new Ping();
            var reply = await pingSender.SendPingAsync(ipAddress, timeout);
            return reply;
           
        }

        /// <summary>
        /// 使用默认浏览器打开资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenUrl(string url)
        {
            // Parsing through Uri first means a malformed string throws UriFormatException before
            // any process is started.
            var uri = new Uri(url);
            //防止url中带有&符号的，否则会截取。
            var ps = new System.Diagnostics.ProcessStartInfo(uri.AbsoluteUri);
            // UseShellExecute hands the address to the operating system, which opens it with the
            // registered default handler.
            ps.UseShellExecute = true;
            ps.Verb = "open";
            System.Diagnostics.Process.Start(ps);
        }

        /// <summary>
        /// 使用默认浏览器打开资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task OpenUrlAsync(string url, System.Threading.CancellationToken cancellationToken = default)
        {
            // Yielding first makes the rest run after the caller has regained control, so even the
            // Uri parsing happens asynchronously.
            await Task.Yield();
            var uri = new Uri(url);
            var ps = new System.Diagnostics.ProcessStartInfo(uri.AbsoluteUri);
            ps.UseShellExecute = true;
            ps.Verb = "open";
            var process = new System.Diagnostics.Process();
            try
            {
                process.StartInfo = ps;
                // Start returns false when no new process was created. In that case there is
                // nothing to wait on, and the method returns at once.
                if (!process.Start())
                {
                    process.Dispose();
                    return;
                }

                // Cancelling asks the launched process to close its main window. This is how a
                // caller can end the otherwise blocking wait below.
                var token = cancellationToken.Register(() =>
                {
                    if (process != null && process.HasExited == false)
                    {
                        process.CloseMainWindow();
                    }
                });
                // WaitForExit blocks the thread until the launched process exits, so the returned
                // task completes only then.
                process.WaitForExit();
                token.Dispose();
                process.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
