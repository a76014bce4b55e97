/*
 * Wraps one AuxMd object as the block's ByteData(3) field. Clone gives the copy its own AuxMd,
 * while AudioData hands out the live instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// AUX模式参数
    /// </summary>
    public class ProAuxMd : ProBase, ICloneable, IAudioData<AuxMd>
    {
        private AuxMd _auxMd = new AuxMd();

        [ByteData(3)]
        public AuxMd AuxMd
        {
            get => _auxMd;
            set => SetProperty(ref _auxMd, value);
        }

        public object Clone()
        {
            var member = (ProAuxMd)MemberwiseClone();
            // A null AuxMd stays null in the copy instead of throwing.
            member._auxMd = (AuxMd)_auxMd?.Clone();
            return member;
        }

        public AuxMd AudioData()
        {
            return AuxMd;
        }
    }
}
