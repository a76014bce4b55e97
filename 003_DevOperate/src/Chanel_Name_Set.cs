/*
 * Keeps a channel name both as display text and as a fixed 22-byte buffer, and SetDevName fills
 * both from one string.
 */
using AppHelper;
using AppHelper.Attributes;
using System;


namespace DevOperate
{
    /// <summary>
    /// 通道名称设置
    /// </summary>
    [Serializable]
    public class Chanel_Name_Set : Prism.Mvvm.BindableBase
    {
        private byte[] _name;
        /// <summary>
        /// 通道名称: 22字节
        /// </summary>
        [ByteData(1)]
        public byte[] Name { get { return _name; } set { _name = value; } }
        [PresetData( "name",true)]
        public string NameText { get { return _nameText; } set { SetProperty(ref _nameText, value); } }
        private string _nameText;
        /// <summary>
        /// 设置设备名称
        /// </summary>
        /// <param name="str"></param>
        public void SetDevName(string str)
        {
            // A new 22-byte buffer is made on every call, so bytes from an earlier, longer name
            // never remain.
            Name = new byte[22];
            if (str.Length > 0)
            {
                NameText = str;
                byte[] bytes = str.ToHexBytes();
                // Bytes beyond 22 are dropped, so a string whose ToHexBytes result is 30 bytes
                // keeps only its first 22.
                Buffer.BlockCopy(bytes, 0, Name, 0, Math.Min(bytes.Length, Name.Length));
            }
            else
            {
                NameText = "";
            }
        }
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
