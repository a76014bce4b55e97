/*
 * Holds a firmware version as three revision bytes plus one extra byte, each numbered by ByteData,
 * with the version text kept apart in FirmwareVersion.
 */
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    /// 固件 或 工厂逻辑 独有
    /// </summary>
    public class DevVer : BindableBase
    {
        private byte _rev1;

        [PresetData("fw_ver1"), ByteData(1)]
        public byte Rev1 { get; set; }

        [PresetData("fw_ver2"), ByteData(2)]
        public byte Rev2 { get; set; }

        [PresetData("fw_ver3"), ByteData(3)]
        public byte Rev3 { get; set; }

        [ByteData(4)]
        public byte TempA { get; set; }

        public string FirmwareVersion { get; set; }
    }
}
