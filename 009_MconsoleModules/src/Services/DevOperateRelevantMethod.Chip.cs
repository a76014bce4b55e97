using DevOperate;
using System.Collections.Concurrent;
using System.Threading;

namespace Mconsole.Services
{
    /// <summary>
    /// The gain chips' registers (channel amplifier dialog) on the device's link.
    /// </summary>
    public partial class DevOperateRelevantMethod
    {
        /// <summary>Chip register reads waiting for the device's answer, per link key, in the order asked.</summary>
        private readonly ConcurrentDictionary<string, ConcurrentQueue<ChipRead>> chipReads = new ConcurrentDictionary<string, ConcurrentQueue<ChipRead>>();

        private class ChipRead
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public ushort Value;
        }

        /// <summary>Queues a chip register pack on the device's link.</summary>
        public bool SendChipNO(DevRelatedInfo rel, ChipNOPack pack) => SendBlock(rel, pack, CFunIndex.FUN_CHIP_NO_SET);

        /// <summary>
        /// Asks the device for a chip register and waits for its answer (up to timeout ms); 0 when
        /// the device is not linked or does not answer.
        /// </summary>
        public ushort ReadChipNO(DevRelatedInfo rel, byte type, byte register, int timeout = 1000)
        {
            if (rel?.Ip == null || !ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link)) return 0;
            ReceiveBLL.ReadBack_Event -= ChipReadBack;
            ReceiveBLL.ReadBack_Event += ChipReadBack;
            ChipRead read = new ChipRead();
            chipReads.GetOrAdd(link.Conn._key, _ => new ConcurrentQueue<ChipRead>()).Enqueue(read);
            SendBlock(rel, new ChipNOPack { Type = type, Register = register }, CFunIndex.FUN_CHIP_NO_GET);
            return read.Done.Wait(timeout) ? read.Value : (ushort)0;
        }

        private void ChipReadBack(string key, object block)
        {
            if (block is ChipNOPack pack && chipReads.TryGetValue(key, out ConcurrentQueue<ChipRead> waiting) && waiting.TryDequeue(out ChipRead read))
            {
                read.Value = pack.Value;
                read.Done.Set();
            }
        }
    }
}
