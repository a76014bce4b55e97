/*
 * Wraps one SpdifMd as the block's ByteData(3) field. Clone gives the copy its own SpdifMd, and
 * AudioData returns the held object.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// SPDIF模式参数
    /// </summary>
    public class ProSpdifMd : ProBase, ICloneable, IAudioData<SpdifMd>
    {
        private SpdifMd _spdifMd = new SpdifMd();

        [ByteData(3)]
        public SpdifMd SpdifMd
        {
            get => _spdifMd;
            set => SetProperty(ref _spdifMd, value);
        }

        public object Clone()
        {
            var member = (ProSpdifMd)MemberwiseClone();
            // If the payload was set to null, the copy's field is null as well.
            member._spdifMd = (SpdifMd)_spdifMd?.Clone();
            return member;
        }

        public SpdifMd AudioData()
        {
            return SpdifMd;
        }
    }
}
