/*
 * Groups the speaker settings stored as one preset: gain, EQ and dynamics stages with their bypass
 * switches, high- and low-pass filters, output mode, delay, FIR data and amplifier settings.
 * SpkPresetResult pairs a channel name with a list of integers.
 */
using System;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// 预设 保存的参数
    /// </summary>
    public class SpkPresetParam
    {
        public Gain Gain { get; set; }
        public Bypass EQBypass { get; set; }
        public Peq[] EQ { get; set; }

        /// <summary>
        /// Hpf and Lpf use the same Hlpf type, one instance for each filter.
        /// </summary>
        public Hlpf Hpf { get; set; }
        public Hlpf Lpf { get; set; }
        public RmsDrc Comp { get; set; }
        public Bypass CompBypass { get; set; }
        public PeakDrc Limit { get; set; }
        public Bypass LimitBypass { get; set; }
        public Deq[] DEQ { get; set; }
        public InSrc Deq_Section { get; set; }

        public AMPOutMode OutputModel { get; set; }
        public Delay Delay { get; set; }
        public Bypass FirBypass { get; set; }
        public Name64Bit FirName { get; set; }
        public SpkPresetFIRData FIRData { get; set; }

        public SpkPresetAMP AMP { get; set; }

        public UInt32 FirSample { get; set; }
    }

    public class SpkPresetResult
    {
        public List<int> EQ { get; set; }

        public string ChannelName { get; set; }
    }
}
