/*
 * Wraps one Bypass object as the block's ByteData(3) field, next to the block's lower-cased
 * keyword. Clone gives the copy its own Bypass, and AudioData returns the held instance.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 旁通参数
    /// </summary>
    public class ProBypass : ProBase, ICloneable, IAudioData<Bypass>
    {
        /// <summary>
        /// Lower-cased keyword of the block.
        /// </summary>
        public const string Keyword = "bypass";

        private Bypass _bypass = new Bypass();

        [ByteData(3)]
        public Bypass Bypass
        {
            get => _bypass;
            set => SetProperty(ref _bypass, value);
        }

        public object Clone()
        {
            var member = (ProBypass)MemberwiseClone();
            member._bypass = (Bypass)_bypass?.Clone();
            return member;
        }

        public Bypass AudioData()
        {
            // Returns the instance the property holds, so edits made through it do not pass
            // through the SetProperty setter.
            return Bypass;
        }
    }
}
