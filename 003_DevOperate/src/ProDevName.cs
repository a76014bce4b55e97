using System;
using System.Text;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 设备名称参数
    /// </summary>
    public class ProDevName : ProBase, ICloneable, IAudioData<byte[]>
    {
        private byte[] _devName;

        /// <summary>
        /// The name bytes; the reader sizes the array before a reply is read into it (24 bytes, or
        /// 64 on the network).
        /// </summary>
        [ByteData(3)]
        public byte[] DevName
        {
            get => _devName;
            set => SetProperty(ref _devName, value);
        }

        /// <summary>
        /// The name up to its first NUL byte.
        /// </summary>
        public string NameText
        {
            get
            {
                if (DevName == null)
                    return "";
                int end = Array.IndexOf(DevName, (byte)0);
                return Encoding.Default.GetString(DevName, 0, end < 0 ? DevName.Length : end);
            }
        }

        public object Clone()
        {
            return (ProDevName)MemberwiseClone();
        }

        public byte[] AudioData()
        {
            return DevName;
        }
    }
}
