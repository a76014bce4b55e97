/*
 * Wraps one PhantomPower as the block's ByteData(3) field. Clone gives the copy its own
 * PhantomPower, and AudioData returns the held instance rather than a copy.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 幻象电源参数
    /// </summary>
    public class ProPhantomPower : ProBase, ICloneable, IAudioData<PhantomPower>
    {
        private PhantomPower _phantomPower = new PhantomPower();

        [ByteData(3)]
        public PhantomPower PhantomPower
        {
            get => _phantomPower;
            set => SetProperty(ref _phantomPower, value);
        }

        public object Clone()
        {
            var member = (ProPhantomPower)MemberwiseClone();
            // Null-conditional, so a null payload copies as null.
            member._phantomPower = (PhantomPower)_phantomPower?.Clone();
            return member;
        }

        public PhantomPower AudioData()
        {
            return PhantomPower;
        }
    }
}
