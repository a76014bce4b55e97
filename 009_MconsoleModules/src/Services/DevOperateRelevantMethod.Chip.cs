using DevOperate;
using System.Threading;

namespace Mconsole.Services
{
    /// <summary>
    /// The gain chips' registers (channel amplifier dialog) on the device's link.
    /// </summary>
    public partial class DevOperateRelevantMethod
    {
        /// <summary>Queues a chip register pack on the device's link.</summary>
        public bool SendChipNO(DevRelatedInfo rel, ChipNOPack pack) => SendBlock(rel, pack, CFunIndex.FUN_CHIP_NO_SET);

        /// <summary>
        /// Asks the device for a chip register and waits for its answer (up to timeout ms); 0 when
        /// the device is not linked or does not answer.
        /// </summary>
        public ushort ReadChipNO(DevRelatedInfo rel, byte type, byte register, int timeout = 1000)
        {
            ushort value = 0;
            // Not disposed: an answer that comes after the wait still sets it.
            ManualResetEventSlim done = new ManualResetEventSlim();
            if (!ReadBack<ChipNOPack>(rel, new ChipNOPack { Type = type, Register = register }, CFunIndex.FUN_CHIP_NO_GET, pack => { value = pack.Value; done.Set(); }))
                return 0;
            return done.Wait(timeout) ? value : (ushort)0;
        }
    }
}
