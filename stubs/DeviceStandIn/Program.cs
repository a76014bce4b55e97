// Plain stand-in for the DSP device: starts StandInDevice on loopback until Enter or Ctrl+C.
// Usage: DeviceStandIn [--tcp 8234] [--udp 8234] [--search 50000]
using System;
using System.Threading;

namespace DeviceStandIn
{
    internal class Program
    {
        static void Main(string[] args)
        {
            int tcp = 8234, udp = 8234, search = 50000;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                int value = int.Parse(args[i + 1]);
                switch (args[i])
                {
                    case "--tcp": tcp = value; break;
                    case "--udp": udp = value; break;
                    case "--search": search = value; break;
                }
            }
            using (StandInDevice device = new StandInDevice())
            {
                device.Start(tcp, udp, search);
                Console.WriteLine($"Device stand-in on 127.0.0.1: TCP {device.TcpPort}, UDP {device.UdpPort}, CH9121 search UDP {device.SearchPort}");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { Console.ReadLine(); stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
        }
    }
}
