/*
 * Holds the channel name payload as the block's ByteData(3) field; the dialog's channel_name reads
 * and writes through this same object.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 通道名称参数
    /// </summary>
    public partial class ProChanel_Name_Set : ProBase, ICloneable, IAudioData<Chanel_Name_Set>
    {
        private Chanel_Name_Set _chanel_Name_Set = new Chanel_Name_Set();

        [ByteData(3)]
        public Chanel_Name_Set Chanel_Name_Set
        {
            get => _chanel_Name_Set;
            set => SetProperty(ref _chanel_Name_Set, value);
        }

        public object Clone()
        {
            // The copy and the original share one Chanel_Name_Set, so a rename through either
            // shows in both.
            return (ProChanel_Name_Set)MemberwiseClone();
        }

        public Chanel_Name_Set AudioData()
        {
            return Chanel_Name_Set;
        }
    }
}
