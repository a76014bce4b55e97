// Plain stand-in for the DSP device (a host that can't be had here). On loopback only it takes the
// frames the console builds (marker 0x5A1AA1A5, ProductID, [DevAddr1,] DevAddr, 16-bit function
// code, word count, payload, two's-complement checksum over count and words) over TCP and UDP,
// for its own product id and address (or the broadcast ones) only; it acks a set with
// FUN_ACK_GET/ErrType 0 and keeps its payload per function code and module index (a block's first
// two bytes; the amplifier's blocks per code), answers a get with what was set for that block,
// answers the info and name requests with its own info, and answers the CH9121 search
// (cmd 0x04 -> 0x84, 0x02 -> 0x82) and configuration write (0x01 -> 0x81: a new loopback address
// is where it then takes its TCP frames, dropping its links as a device that moves does; any other
// address is kept as data only), and keeps the gain chips' registers (FUN_CHIP_NO_SET/GET).
using DevOperate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public class StandInDevice : IDisposable
    {
        public const uint Marker = 0x5A1AA1A5;

        /// <summary>
        /// Get code -> the set code whose payload it reads back (the AMP blocks of the tool).
        /// </summary>
        static readonly Dictionary<CFunIndex, CFunIndex> GetToSet = new Dictionary<CFunIndex, CFunIndex>
        {
            [CFunIndex.FUN_DEV_MODE_LIST] = CFunIndex.AMP_V_I_P,
            [CFunIndex.FUN_DEV_SYSSETUP_GET] = CFunIndex.AMP_PROTECT,
            [CFunIndex.FUN_DEV_TEMPERATURE_GET_STATUE] = CFunIndex.AMP_TEMP,
            [CFunIndex.FUN_DEV_TEMP_LIMIT_GAIN_GET] = CFunIndex.AMP_DEVICE_GAIN,
            [CFunIndex.FUN_DEV_WORK_MATCH_INFO_GET] = CFunIndex.MATCH_STATUS,
            [CFunIndex.FUN_DEV_VIRTUAL_POWER_GET_STATUE] = CFunIndex.AMP_VIRTUAL_VI,
            [CFunIndex.FUN_DEV_DELAY_GET] = CFunIndex.DEVICE_INIT_STATUS,
            [CFunIndex.FUN_DEV_SENSIVITY_GET] = CFunIndex.AMP_SENSITIVITY,
            [CFunIndex.FUN_GAIN_GET] = CFunIndex.FUN_GAIN_SET,
            [CFunIndex.FUN_DEQ_GET] = CFunIndex.FUN_DEQ_SET,
            [CFunIndex.FUN_PEQ_GET] = CFunIndex.FUN_PEQ_SET,
        };

        /// <summary>The amplifier's blocks: one each per device, with no module index.</summary>
        static readonly HashSet<CFunIndex> DeviceBlocks = new HashSet<CFunIndex>
        {
            CFunIndex.AMP_V_I_P, CFunIndex.AMP_PROTECT, CFunIndex.AMP_TEMP, CFunIndex.AMP_DEVICE_GAIN,
            CFunIndex.MATCH_STATUS, CFunIndex.AMP_VIRTUAL_VI, CFunIndex.DEVICE_INIT_STATUS, CFunIndex.AMP_SENSITIVITY,
        };

        public uint ProductID { get; set; } = 0x00A10001;
        public ushort DevAddr { get; set; } = 1;
        public string Name { get; set; } = "DeviceStandIn";
        public byte[] Version { get; set; } = { 1, 2, 3, 0 };
        public byte[] MAC { get; set; } = { 0x02, 0x00, 0x00, 0x00, 0x00, 0x01 };
        /// <summary>Address, gateway and mask of the module's configuration (a 0x01 write sets them).</summary>
        public byte[] NetIP { get; private set; } = IPAddress.Loopback.GetAddressBytes();
        public byte[] NetGateway { get; private set; } = IPAddress.Loopback.GetAddressBytes();
        public byte[] NetMask { get; private set; } = { 255, 0, 0, 0 };

        /// <summary>
        /// Payload of the last set per function code.
        /// </summary>
        public ConcurrentDictionary<CFunIndex, byte[]> Kept { get; } = new ConcurrentDictionary<CFunIndex, byte[]>();
        /// <summary>Payload of each block set: (function code, module index) -> payload.</summary>
        public ConcurrentDictionary<(CFunIndex, ushort), byte[]> Blocks { get; } = new ConcurrentDictionary<(CFunIndex, ushort), byte[]>();
        /// <summary>The gain chips' registers: (chip type, register) -> value.</summary>
        public ConcurrentDictionary<(byte, byte), ushort> Registers { get; } = new ConcurrentDictionary<(byte, byte), ushort>();
        /// <summary>How many sets arrived per function code.</summary>
        public ConcurrentDictionary<CFunIndex, int> SetCount { get; } = new ConcurrentDictionary<CFunIndex, int>();

        public int TcpPort { get; private set; }
        public int UdpPort { get; private set; }
        public int SearchPort { get; private set; }

        TcpListener _tcp;
        UdpClient _udp, _search;
        volatile bool _running;
        readonly List<TcpClient> _clients = new List<TcpClient>();

        /// <summary>
        /// Binds 127.0.0.1 on the given ports (0 takes a free one) and starts answering.
        /// </summary>
        public void Start(int tcpPort = 8234, int udpPort = 8234, int searchPort = 50000)
        {
            _running = true;
            _tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            _tcp.Start();
            TcpPort = ((IPEndPoint)_tcp.LocalEndpoint).Port;
            _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
            UdpPort = ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
            _search = new UdpClient(new IPEndPoint(IPAddress.Loopback, searchPort));
            SearchPort = ((IPEndPoint)_search.Client.LocalEndPoint).Port;
            TcpListener listener = _tcp;
            Run(() => AcceptLoop(listener));
            Run(() => UdpLoop(_udp, Answer));
            Run(() => UdpLoop(_search, AnswerSearch));
        }

        public void Dispose()
        {
            _running = false;
            _tcp?.Stop();
            _udp?.Close();
            _search?.Close();
            lock (_clients)
                foreach (TcpClient c in _clients) c.Close();
        }

        static void Run(ThreadStart loop)
        {
            new Thread(loop) { IsBackground = true }.Start();
        }

        void AcceptLoop(TcpListener listener)
        {
            while (_running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (_clients) _clients.Add(client);
                Run(() => ClientLoop(client));
            }
        }

        void ClientLoop(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            byte[] buf = new byte[4096];
            MemoryStream pending = new MemoryStream();
            try
            {
                int n;
                while (_running && (n = stream.Read(buf, 0, buf.Length)) > 0)
                {
                    pending.Write(buf, 0, n);
                    byte[] data = pending.ToArray();
                    // Wait for the whole frame: 4 + head + 4 + 4 * count + 4 bytes at least (head 8 or 12).
                    if (data.Length >= 16 && BitConverter.ToUInt32(data, 0) == Marker && !Whole(data))
                        continue;
                    pending.SetLength(0);
                    byte[] reply = Answer(data);
                    if (reply != null)
                        stream.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception) { }
            client.Close();
        }

        static bool Whole(byte[] data)
        {
            foreach (int head in new[] { 8, 12 })
                if (data.Length >= 8 + head && data.Length >= 12 + head + 4 * (long)Math.Min(BitConverter.ToUInt32(data, 4 + head), 1024u))
                    return true;
            return false;
        }

        void UdpLoop(UdpClient udp, Func<byte[], byte[]> answer)
        {
            while (_running)
            {
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Loopback, 0);
                    byte[] data = udp.Receive(ref from);
                    if (!_running)
                        return;
                    byte[] reply = answer(data);
                    // Replies go back to the sender, which is always on loopback here.
                    if (reply != null && IPAddress.IsLoopback(from.Address))
                        udp.Send(reply, reply.Length, from);
                }
                catch (Exception)
                {
                    if (!_running) return;
                }
            }
        }

        #region frames
        /// <summary>
        /// Answers one frame, or null for a frame with a bad marker or checksum, or one for another
        /// product id or address (0xFFFFFFFF/0xEEEEEEEE and 0xFFFF are the broadcast ones).
        /// </summary>
        public byte[] Answer(byte[] frame)
        {
            if (!TryParse(frame, out int head, out CFunIndex fun, out byte[] payload))
            {
                Console.WriteLine("bad frame: " + BitConverter.ToString(frame));
                return null;
            }
            uint product = BitConverter.ToUInt32(frame, 4);
            ushort addr = BitConverter.ToUInt16(frame, head);
            if ((product != ProductID && product != 0xFFFFFFFF && product != 0xEEEEEEEE) || (addr != DevAddr && addr != 0xFFFF))
                return null;
            switch (fun)
            {
                case CFunIndex.GET_BroadCast:
                case CFunIndex.FUN_DEV_INFO_GET:
                    return Build(head, CFunIndex.FUN_DEV_INFO_GET, InfoPayload(head));
                case CFunIndex.SendEgDevInf:
                case CFunIndex.FUN_DEVNAME_GET:
                    return Build(head, CFunIndex.FUN_DEVNAME_GET, NamePayload(head));
            }
            if (fun == CFunIndex.FUN_CHIP_NO_GET && payload.Length >= 4)
            {
                // A chip register read: the pack asked for, with the register's value (0 until written).
                byte[] pack = (byte[])payload.Clone();
                BitConverter.GetBytes(Registers.TryGetValue((payload[0], payload[1]), out ushort value) ? value : (ushort)0).CopyTo(pack, 2);
                return Build(head, fun, pack);
            }
            if (fun == CFunIndex.FUN_CHIP_NO_SET && payload.Length >= 4)
                Registers[(payload[0], payload[1])] = BitConverter.ToUInt16(payload, 2);
            if (GetToSet.TryGetValue(fun, out CFunIndex setFun))
            {
                // Nothing (or an empty block) set yet: the block the device starts with, all zeros
                // but its module index (one word at least).
                byte[] kept;
                bool block = !DeviceBlocks.Contains(setFun) && payload.Length >= 2;
                if (!(block ? Blocks.TryGetValue((setFun, BitConverter.ToUInt16(payload, 0)), out kept) : Kept.TryGetValue(setFun, out kept)) || kept.Length == 0)
                {
                    kept = new byte[Math.Max(4, payload.Length)];
                    if (block)
                        Array.Copy(payload, kept, 2);
                }
                return Build(head, fun, kept);
            }
            Kept[fun] = payload;
            if (!DeviceBlocks.Contains(fun) && payload.Length >= 2)
                Blocks[(fun, BitConverter.ToUInt16(payload, 0))] = payload;
            SetCount.AddOrUpdate(fun, 1, (f, n) => n + 1);
            return Build(head, CFunIndex.FUN_ACK_GET, new byte[4]); // Ack.ErrType 0
        }

        /// <summary>
        /// Checks marker, word count and checksum. head is 8 (BaseModeSingle) or 12 (BaseMode).
        /// </summary>
        public static bool TryParse(byte[] f, out int head, out CFunIndex fun, out byte[] payload)
        {
            head = 0; fun = 0; payload = null;
            if (f.Length < 20 || BitConverter.ToUInt32(f, 0) != Marker)
                return false;
            foreach (int h in new[] { 8, 12 })
            {
                int start = 4 + h + 4;
                if (f.Length < start + 4)
                    continue;
                uint count = BitConverter.ToUInt32(f, 4 + h);
                if (count != (f.Length - start - 4) / 4)
                    continue;
                uint sum = count;
                for (int i = 0; i < count; i++)
                    sum += BitConverter.ToUInt32(f, start + 4 * i);
                if (sum + BitConverter.ToUInt32(f, f.Length - 4) != 0)
                    return false;
                head = h;
                fun = (CFunIndex)BitConverter.ToUInt16(f, 2 + h);
                payload = new byte[f.Length - start - 4];
                Array.Copy(f, start, payload, 0, payload.Length);
                return true;
            }
            return false;
        }

        byte[] Build(int head, CFunIndex fun, byte[] payload)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            uint count = (uint)payload.Length / 4;
            uint sum = count;
            for (int i = 0; i < count; i++)
                sum += BitConverter.ToUInt32(payload, 4 * i);
            w.Write(Marker);
            w.Write(ProductID);
            if (head == 12)
                w.Write(0u);
            w.Write(DevAddr);
            w.Write((ushort)fun);
            w.Write(count);
            w.Write(payload);
            w.Write(~sum + 1);
            return ms.ToArray();
        }

        /// <summary>
        /// ProDevInf: ProId, DevAddr1 (network frames only), DevAddr, Unused, DevVer, DevDate, then
        /// zeros for serial number (8) and CPU id (12).
        /// </summary>
        byte[] InfoPayload(int head)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(ProductID);
            if (head == 12)
                w.Write(0u);
            w.Write(DevAddr);
            w.Write((ushort)0);
            w.Write(Version, 0, 4);
            w.Write((ushort)2026);
            w.Write((byte)1);
            w.Write((byte)1);
            w.Write(new byte[20]);
            return ms.ToArray();
        }

        /// <summary>
        /// ProDevName: preset (4) and module (4), all zero, then the name NUL-padded to 24 bytes
        /// (64 on network frames).
        /// </summary>
        byte[] NamePayload(int head)
        {
            byte[] name = new byte[8 + (head == 12 ? 64 : 24)];
            byte[] text = Encoding.ASCII.GetBytes(Name);
            Array.Copy(text, 0, name, 8, Math.Min(text.Length, name.Length - 9));
            return name;
        }
        #endregion

        #region CH9121 search
        /// <summary>
        /// 285-byte CH9121 packet: "CH9121_CFG_FLAG\0", cmd, module MAC(6), PC MAC(6), data length,
        /// data(255). 0x04 is answered 0x84 (IP, name), 0x02 is answered 0x82 (configuration),
        /// 0x01 (a configuration write) is kept and answered 0x81.
        /// </summary>
        public byte[] AnswerSearch(byte[] data)
        {
            if (data.Length != 285 || Encoding.ASCII.GetString(data, 0, 15) != "CH9121_CFG_FLAG")
                return null;
            byte cmd = data[16];
            if (cmd != 0x04 && cmd != 0x02 && cmd != 0x01)
                return null;
            if (cmd == 0x01)
            {
                // The data is laid out as ConfigBody writes it.
                NetIP = data.AsSpan(30 + ConfigIP, 4).ToArray();
                NetGateway = data.AsSpan(30 + ConfigIP + 4, 4).ToArray();
                NetMask = data.AsSpan(30 + ConfigIP + 8, 4).ToArray();
                Move(new IPAddress(NetIP));
            }
            byte[] reply = (byte[])data.Clone();
            reply[16] = (byte)(cmd | 0x80);
            Array.Copy(MAC, 0, reply, 17, 6);
            Array.Clear(reply, 30, 255);
            byte[] body = cmd == 0x04 ? SearchBody() : cmd == 0x02 ? ConfigBody() : new byte[0];
            reply[29] = (byte)body.Length;
            Array.Copy(body, 0, reply, 30, body.Length);
            return reply;
        }

        /// <summary>
        /// A new loopback address: the frame listener moves there (same port) and the links to the
        /// old one are dropped. Any other address stays data.
        /// </summary>
        void Move(IPAddress address)
        {
            if (!IPAddress.IsLoopback(address) || address.Equals(((IPEndPoint)_tcp.LocalEndpoint).Address))
                return;
            TcpListener listener = new TcpListener(address, TcpPort);
            listener.Start();
            _tcp.Stop();
            _tcp = listener;
            lock (_clients)
            {
                foreach (TcpClient c in _clients) c.Close();
                _clients.Clear();
            }
            Run(() => AcceptLoop(listener));
        }

        byte[] SearchBody()
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(IPAddress.Loopback.GetAddressBytes(), 0, 4);
            byte[] name = new byte[16];
            Encoding.ASCII.GetBytes(Name, 0, Math.Min(Name.Length, 15), name, 0);
            ms.Write(name, 0, name.Length);
            return ms.ToArray();
        }

        /// <summary>Where the address starts in the configuration: after the type bytes (5), the name (21) and the MAC (6).</summary>
        const int ConfigIP = 5 + 21 + 6;

        /// <summary>
        /// Module configuration in the CH9121 layout: the hardware block (type bytes, name, MAC, IP,
        /// gateway, mask, DHCP off, web port, user name, password flag and password, update and serial
        /// configuration flags, reserved: 74 bytes), then port 1 (TCP server on the frame port, 115200
        /// baud, 8 data bits, 1 stop bit) and port 2 (off), 65 bytes each.
        /// </summary>
        byte[] ConfigBody()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(new byte[5]);
            byte[] name = new byte[21];
            Encoding.ASCII.GetBytes(Name, 0, Math.Min(Name.Length, 20), name, 0);
            w.Write(name);
            w.Write(MAC);
            w.Write(NetIP);
            w.Write(NetGateway);
            w.Write(NetMask);
            w.Write(new byte[1 + 2 + 8 + 1 + 8 + 1 + 1 + 8]);
            foreach (byte port in new byte[] { 0, 1 })
            {
                w.Write(new byte[] { port, (byte)(port == 0 ? 1 : 0), 0, 0 }); // index, enabled, TCP server, fixed source port
                w.Write((ushort)(port == 0 ? TcpPort : 0));
                w.Write(new byte[4 + 2]); // destination address and port
                w.Write(port == 0 ? 115200u : 0u);
                w.Write(new byte[] { 8, 1, 0, 0 }); // data bits, stop bits, parity, link-down handling
                w.Write(new byte[4 + 4 + 3 + 20 + 4 + 2 + 8]); // packing, retries, DNS, reserved
            }
            return ms.ToArray();
        }
        #endregion
    }
}
