using AppHelper.Attributes;
using System;
using System.Text;

namespace DevOperate
{
    /// <summary>
    /// A device preset slot as sent with a save or recall: the slot number and the preset's name
    /// (32 bytes of UTF-8, zero padded).
    /// </summary>
    public class ProDevPreset
    {
        [ByteData(1)]
        public uint PresetNo { get; set; }

        [ByteData(2)]
        public byte[] Name { get; set; } = new byte[32];

        public ProDevPreset() { }

        public ProDevPreset(int presetNo, string name)
        {
            PresetNo = (uint)presetNo;
            byte[] text = Encoding.UTF8.GetBytes(name ?? string.Empty);
            Array.Copy(text, Name, Math.Min(text.Length, Name.Length));
        }
    }
}
