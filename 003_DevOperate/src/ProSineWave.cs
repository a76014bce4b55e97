/*
 * Wraps one SineWave as the block's ByteData(3) field. Cloning the block also clones the payload,
 * so the two can change apart; AudioData returns the live one.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 正弦波参数
    /// </summary>
    public class ProSineWave : ProBase, ICloneable, IAudioData<SineWave>
    {
        private SineWave _sineWave = new SineWave();

        [ByteData(3)]
        public SineWave SineWave
        {
            get => _sineWave;
            set => SetProperty(ref _sineWave, value);
        }

        public object Clone()
        {
            var member = (ProSineWave)MemberwiseClone();
            // A null payload stays null in the copy.
            member._sineWave = (SineWave)_sineWave?.Clone();
            return member;
        }

        public SineWave AudioData()
        {
            return SineWave;
        }
    }
}
