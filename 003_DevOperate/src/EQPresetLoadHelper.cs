/*
 * EQPresetModel pairs a file type with EQPresetData, whose PEQ list, high-pass, low-pass and
 * bypass members each carry a PresetData key.
 */
using Newtonsoft.Json;

using AppHelper.Attributes;

namespace DevOperate
{
    public class EQPresetData
    {
        [PresetData("PEQ")]
        public System.Collections.Generic.List<Peq> PEQs { get; set; }
        /// <summary>
        /// HPF and LPF share the Hlpf type and differ only by their key.
        /// </summary>
        [PresetData("HPF")]
        public Hlpf Hpf { get; set; }
        [PresetData("LPF")]
        public Hlpf Lpf { get; set; }
        [PresetData("BYPASS")]
        public Bypass Bypass { get; set; }
    }
    public class EQPresetModel
    {
        public EQPresetFileType FileType { get; set; }
        public EQPresetData Presets { get; set; }
    }
}
