using DevOperate;
using Mconsole.Services;

namespace Mconsole.Modules.Models.AMP
{
    /// <summary>
    /// A device's gain chips as reached over its link: the command pack that writes and reads
    /// their registers.
    /// </summary>
    public class Esperon
    {
        public Esperon(DevRelatedInfo rel) => CMDPack = new CMDPack(rel);

        public CMDPack CMDPack { get; }
    }

    /// <summary>
    /// Builds the chips' register packs (ChipNOPack) and queues them on the device's link.
    /// </summary>
    public class CMDPack
    {
        private readonly DevRelatedInfo _rel;

        public CMDPack(DevRelatedInfo rel) => _rel = rel;

        /// <summary>Writes the NO pack (register 0) of a chip type: how many pieces, the lowest piece number, the channel.</summary>
        public bool WriteNOData(byte type, byte max, byte min, byte chIndex)
        {
            return DevOperateRelevantMethod.Instance.SendChipNO(_rel, new ChipNOPack { Type = type, Max = max, Min = min, ChIndex = chIndex });
        }

        /// <summary>Reads one register of a chip type from the device.</summary>
        public ushort ReadNOPack(byte type, byte register)
        {
            return DevOperateRelevantMethod.Instance.ReadChipNO(_rel, type, register);
        }
    }

    /// <summary>A write or read of a device's chips, run against the device's record.</summary>
    public delegate void UpdateModulePanelEventHandler(DevRelatedInfo rel);

    public static class DevRelatedInfoChips
    {
        extension(DevRelatedInfo rel)
        {
            /// <summary>The device's chips over its link; null while the device is not linked.</summary>
            public Esperon Esperon => rel.Ip != null && DevOperateRelevantMethod.Instance.ClientConnectCollection.ContainsKey(rel.Ip) ? new Esperon(rel) : null;

            /// <summary>The device's module chips, addressed on the device's own route.</summary>
            public Esperon ModuleParam => new Esperon(rel);
        }
    }
}
