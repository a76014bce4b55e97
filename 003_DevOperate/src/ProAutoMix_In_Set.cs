/*
 * Wraps the automix input settings as a protocol block: AudioData hands out the held settings
 * object itself, and Clone gives the copy its own settings.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 自动混音输入参数
    /// </summary>
    public class ProAutoMix_In_Set : ProBase, ICloneable, IAudioData<AutoMix_In_Set>
    {
        private AutoMix_In_Set _autoMix_In_Set = new AutoMix_In_Set();

        [ByteData(3)]
        public AutoMix_In_Set AutoMix_In_Set
        {
            get => _autoMix_In_Set;
            set => SetProperty(ref _autoMix_In_Set, value);
        }

        public object Clone()
        {
            var member = (ProAutoMix_In_Set)MemberwiseClone();
            // Without this the copy would share its settings with the original; a null settings
            // object stays null.
            member._autoMix_In_Set = (AutoMix_In_Set)_autoMix_In_Set?.Clone();
            return member;
        }

        public AutoMix_In_Set AudioData()
        {
            return AutoMix_In_Set;
        }
    }
}
