/*
 * Holds the settings of one amplifier channel. The numbered ByteData attributes tag the fields
 * carried in device data, PresetData tags those kept in presets under the given keys, and
 * JsonIgnore keeps derived values out of JSON. The channel name is stored as bytes in Name and
 * exposed as a string through NameText. The impedance table is built lazily with one entry per
 * load type, and Clone gives a copy whose Name and sensitivity arrays are not shared with the
 * original.
 */
using AppHelper.Attributes;
using DevOperate;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;

namespace DevOperat
{
    public partial class ChanAMPInfo : ChanAMPInfoBese, System.ICloneable
    {
        byte _index;
        [PresetData("id")]
        public byte Index
        {
            get { return _index; }
            set { _index = value; }
        }

        byte _no;
        [ByteData(0x01)]
        public byte No
        {
            get { return _no; }
            set { _no = value; }
        }

        [ByteData(0x02)]
        public byte Unused1 { get; set; }

        [ByteData(0x03)]
        public ushort Unused2 { get; set; }

        float _AMPGain;
        [PresetData("amp_module_gain")]
        [ByteData(0x04)]
        public float AMPGain
        {
            get { return _AMPGain; }
            set { _AMPGain = value; }
        }

        float _AMPGainV;
        [JsonIgnore]
        public float AMPGainV
        {
            get { return _AMPGainV; }
            set { _AMPGainV = value; }
        }

        float _DSPHiddenGain;
        [ByteData(0x05)]
        public float DSPHiddenGain
        {
            get { return _DSPHiddenGain; }
            set { _DSPHiddenGain = value; }
        }

        byte[] _name;
        [ByteData(0x06)]
        public byte[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public SensitivityModel[] Sensitivity { get; set; }

        public int[] SensitivityValue { get; set; }

        byte _enable;
        [PresetData("enable")]
        public byte Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        string _nameText;
        [PresetData("name")]
        [JsonIgnore]
        public string NameText
        {
            // Decodes Name with the system default code page, so Name must be non-null before this
            // is read, because Encoding.GetString throws on a null array.
            get { return Encoding.Default.GetString(this.Name) + ""; }
            // A null value goes into the backing field but leaves Name untouched; any other value
            // re-encodes Name, so NameText and Name stay in step.
            set { _nameText = value; if (value != null) SetDevName(value); }
        }

        [JsonIgnore]
        public string CbbName { get; set; }
        public void SetDevName(string str)
        {
            this.Name = Encoding.Default.GetBytes(str);

        }
        /// <summary>
        /// 对讲、主席话筒、通道音量与通道输入增益(会议设备)
        /// </summary>
        public int nTalkbackVol { get; set; }

        public int nCtrlMicVol { get; set; }

        public int nChanVol { get; set; }

        public int nChanInputGain { get; set; }

        ChanImpedanceParam[] _Impedances;

        [ByteData(0x07)]
        public ChanImpedanceParam[] Impedances
        {
            // Builds the table on first read, and again after a null assignment, so readers never
            // get null from this property.
            get { return _Impedances == null ? _Impedances = NewImpedanceData() : _Impedances; }
            set { _Impedances = value; }
        }

        /// <summary>
        /// 每种负载方式(Enum_MaxUIType)一项阻抗参数
        /// </summary>
        private static ChanImpedanceParam[] NewImpedanceData()
        {
            // For an enum with two members the result has two entries, each with UType set and
            // ItemName equal to that member's name.
            return ((Enum_MaxUIType[])Enum.GetValues(typeof(Enum_MaxUIType)))
                .Select(t => new ChanImpedanceParam { UType = t, ItemName = t.ToString() }).ToArray();
        }

        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the three arrays below are replaced with
            // fresh copies. Impedances is not copied and still refers to the source's array.
            // Sensitivity, Name and SensitivityValue must all be non-null on the source or this
            // throws.
            ChanAMPInfo info = this.MemberwiseClone() as ChanAMPInfo;
            info.Sensitivity = new SensitivityModel[this.Sensitivity.Length];
            Array.Copy(this.Sensitivity, info.Sensitivity, Sensitivity.Length);
            info.Name = new byte[this.Name.Length];
            Array.Copy(this.Name, info.Name, this.Name.Length);
            info.SensitivityValue = new int[this.SensitivityValue.Length];
            Array.Copy(this.SensitivityValue, info.SensitivityValue, this.SensitivityValue.Length);
            return info;
        }
    }
}
