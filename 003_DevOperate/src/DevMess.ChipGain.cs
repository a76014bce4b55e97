using DevOperat;
using System.Collections.Generic;
using System.Linq;

namespace DevOperate
{
    public partial class DevMess
    {
        /// <summary>通道增益芯片信息, one entry per gain piece (its type and piece number).</summary>
        public List<ChanAMPInfo> ChanGainInfo { get; set; } = new List<ChanAMPInfo>();

        /// <summary>每路的敏感度设置; the last (index 4) is the total gain of the four outputs.</summary>
        public SensitivityDevice[] SensitivityDevice { get; set; } = Enumerable.Range(0, 5).Select(i => new SensitivityDevice()).ToArray();

        /// <summary>当前选中的通道</summary>
        public int ChanSelectIndex { get; set; }

        /// <summary>芯片序列号类型 (3 and 4: a custom chip)</summary>
        public int SNType { get; set; }
    }

    /// <summary>
    /// One channel's sensitivity: its gain and range, the output's attenuation limits and the
    /// impedance entry it maps the chips with.
    /// </summary>
    public class SensitivityDevice
    {
        public float gain { get; set; }
        public float gainRange { get; set; }
        public float max { get; set; }
        public float min { get; set; }
        public ChanImpedanceParam Param { get; set; } = new ChanImpedanceParam();
    }

    public partial class DevType
    {
        /// <summary>The Dev_Type an extender board reports (it has no sensitivity).</summary>
        public const byte EXTENDER = 2;
    }

    public partial class DevRelatedInfo
    {
        /// <summary>The board's Dev_Type (DevType.EXTENDER for an extender board).</summary>
        public byte Type { get; set; }

        /// <summary>所在模块(底板为1)</summary>
        public int moduleIndex { get; set; }

        /// <summary>板卡序号, from 1 (the board's channel, "CH" + devIndex)</summary>
        public int devIndex { get; set; }
    }

    /// <summary>
    /// A gain chip's register pack: the chip type, the register, its value, and for the NO pack
    /// (register 0) how many pieces of the type there are, the lowest piece number and the channel.
    /// </summary>
    public class ChipNOPack
    {
        [AppHelper.Attributes.ByteData(1)]
        public byte Type { get; set; }

        [AppHelper.Attributes.ByteData(2)]
        public byte Register { get; set; }

        [AppHelper.Attributes.ByteData(3)]
        public ushort Value { get; set; }

        [AppHelper.Attributes.ByteData(4)]
        public byte Max { get; set; }

        [AppHelper.Attributes.ByteData(5)]
        public byte Min { get; set; }

        [AppHelper.Attributes.ByteData(6)]
        public byte ChIndex { get; set; }

        [AppHelper.Attributes.ByteData(7)]
        public byte Unused { get; set; }
    }
}
