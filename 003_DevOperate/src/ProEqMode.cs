/*
 * Wraps one EqMode as the block's ByteData(3) field. Clone gives the copy its own EqMode, and
 * AudioData returns the held instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// EQ模式参数
    /// </summary>
    public class ProEqMode : ProBase, ICloneable, IAudioData<EqMode>
    {
        private EqMode _eqMode = new EqMode();

        [ByteData(3)]
        public EqMode EqMode
        {
            get => _eqMode;
            set => SetProperty(ref _eqMode, value);
        }

        public object Clone()
        {
            var member = (ProEqMode)MemberwiseClone();
            // With a null EqMode, the copy's field is null too.
            member._eqMode = (EqMode)_eqMode?.Clone();
            return member;
        }

        public EqMode AudioData()
        {
            return EqMode;
        }
    }
}
