/*
 * Defines plain data types for speaker presets and related files. SpeakerPresetData gathers
 * per-channel lists for filters, EQ, delay, gain, dynamics and amplifier settings, and
 * SpeakerPresetModel pairs it with a file-type header. AutoFir holds gain, delay, polarity, IIR
 * and FIR data. The types hold no logic; PresetData, ByteData and JsonProperty attributes carry
 * the keys under which other code maps each member.
 */
using System.Collections.Generic;
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using Newtonsoft.Json;

namespace DevOperate
{
    public class SpeakerPresetData
    {
        [PresetData("FILE")]
        public SpeakPresetFile PresetFile { get; set; }

        [PresetData("CHN")]
        public List<SpeakPresetChannel> PresetChannels { get; set; }

        [PresetData("BYPASSFIR")]
        public List<Bypass> FIRBypass { get; set; }

        [PresetData("FILENAME")]
        public List<Name64Bit> FIRNames { get; set; }

        [PresetData("FIR")]
        public List<SpkPresetFIRData> FIRDatas { get; set; }

        [PresetData("HPF")]
        public List<Hlpf> Hpfs { get; set; }

        [PresetData("LPF")]
        public List<Hlpf> Lpfs { get; set; }

        /// <summary>
        /// PEQs is nested, an outer list holding inner lists of Peq, unlike the flat lists around
        /// it.
        /// </summary>
        [PresetData("PEQ")]
        public List<List<Peq>> PEQs { get; set; }

        [PresetData("BYPASSPEQ")]
        public List<Bypass> PEQBypass { get; set; }

        [PresetData("DELAY")]
        public List<Delay> Delay { get; set; }

        [PresetData("GAIN")]
        public List<Gain> Gains { get; set; }

        [PresetData("BYPASSCOMP")]
        public List<Bypass> CompBypass { get; set; }

        [PresetData("COMP")]
        public List<RmsDrc> Comp { get; set; }

        [PresetData("BYPASSLIMITER")]
        public List<Bypass> LimitBypass { get; set; }

        [PresetData("LIMITER")]
        public List<PeakDrc> Limit { get; set; }

        [PresetData("")]
        public List<SpkPresetAMP> AMPs { get; set; }

        /// <summary>
        /// Deqs and AMPInfo carry no PresetData attribute, while the DEQ key sits on Deq_Sections,
        /// a list of InSrc.
        /// </summary>
        public List<List<Deq>> Deqs { get; set; }

        [PresetData("DEQ")]
        public List<InSrc> Deq_Sections { get; set; }

        [PresetData("AMPOUTMODE")]
        public List<AMPOutMode> OutMode { get; set; }

        public List<DevOperat.ChanAMPInfo> AMPInfo { get; set; }
    }
}

namespace DevOperate
{
    public class SpkPresetPEQ
    {
        [PresetData("")]
        public List<Peq> Peqs { get; set; }
    }
    public class SpkPresetAMP
    {
        /// <summary>
        /// Voltage and Impedance each carry both a PresetData key and a ByteData attribute; their
        /// first ByteData arguments differ (1 and 2) while the second is shared.
        /// </summary>
        [PresetData("LIMITERfinal_thrd")]
        [ByteData(1, 257)]
        public float Voltage { get; set; }

        [ByteData(2, 257)]
        [PresetData("IMPEDimped")]
        public float Impedance { get; set; }
    }
}

namespace DevOperate
{
    public class WebFileTypeBase
    {
        /// <summary>
        /// JsonProperty fixes the JSON name, so renaming the C# property leaves the serialized key
        /// unchanged, while editing the string changes the key Newtonsoft.Json reads and writes.
        /// </summary>
        [JsonProperty("FILE_TYPE")]
        public string FileType { get; set; }
        [JsonProperty("IDdevice_id0")]
        public uint DeviceID { get; set; }
        [JsonProperty("SAMPLE_RATE")]
        public uint FirSample { get; set; }
        [JsonProperty("CUSTORMER_ID")]
        public string CustomerId { get; set; }
    }
    /// <summary>
    /// Both subclasses add no members, so they differ from WebFileTypeBase only by type.
    /// </summary>
    public class SpeakerPresetFileType : WebFileTypeBase
    { }
    public class EQPresetFileType : WebFileTypeBase
    { }
}

namespace DevOperate
{
    public class SpeakerPresetModel
    {
        public SpeakerPresetFileType FileType { get; set; }

        public SpeakerPresetData Presets { get; set; }
    }
}

namespace DevOperate
{
    /// <summary>
    /// With no JsonProperty attributes, Newtonsoft.Json matches these members by their own names,
    /// so renaming one changes its JSON key.
    /// </summary>
    public class AutoFir
    {
        public string fileMagic { get; set; }

        public int fileVer { get; set; }

        public float gain { get; set; }

        public float delay { get; set; }

        /// <summary>
        /// polar is nullable, so a missing value stays null rather than becoming false.
        /// </summary>
        public bool? polar {get; set;}

        public List<iirObj> iir { get; set; }

        public firObj fir { get; set; }
    }
}
