/*
 * Wraps one HiLevel as the block's ByteData(3) field. Cloning the block also clones the payload,
 * and AudioData returns the live instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 高电平输入参数
    /// </summary>
    public class ProHiLevel : ProBase, ICloneable, IAudioData<HiLevel>
    {
        private HiLevel _hiLevel = new HiLevel();

        [ByteData(3)]
        public HiLevel HiLevel
        {
            get => _hiLevel;
            set => SetProperty(ref _hiLevel, value);
        }

        public object Clone()
        {
            var member = (ProHiLevel)MemberwiseClone();
            // Null-conditional, so a null HiLevel copies as null.
            member._hiLevel = (HiLevel)_hiLevel?.Clone();
            return member;
        }

        public HiLevel AudioData()
        {
            return HiLevel;
        }
    }
}
