/*
 * Groups an equaliser preset: Index, InOrOut, ProId and Unit values, a ProPeq array, and separate
 * high- and low-pass ProHlpf settings.
 */
using System;

namespace DevOperate
{
    public class DevEqPreset
    {
        public int Index { get; set; }

        public int InOrOut { get; set; }

        public uint ProId { get; set; }

        public string Unit { get; set; }

        public ProPeq[] EqPreset { get; set; }

        public ProHlpf HpfPreset { get; set; }

        public ProHlpf LpfPreset { get; set; }
    } 
}
