using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 白噪声参数
    /// </summary>
    public class ProWhiteNoise : ProBase, ICloneable, IAudioData<WhiteNoise>
    {
        private WhiteNoise _whiteNoise = new WhiteNoise();

        [ByteData(3)]
        public WhiteNoise WhiteNoise
        {
            get => _whiteNoise;
            set => SetProperty(ref _whiteNoise, value);
        }

        public object Clone()
        {
            var member = (ProWhiteNoise)MemberwiseClone();
            member._whiteNoise = (WhiteNoise)_whiteNoise?.Clone();
            return member;
        }

        public WhiteNoise AudioData()
        {
            return WhiteNoise;
        }
    }
}
