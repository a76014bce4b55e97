/*
 * Carries the automatic standby time as one 32-bit field tagged ByteData(3); AutoStandbyTime is
 * just a second name for it, and Clone copies the whole block.
 */
using System;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 自动待机设置
    /// </summary>
    public class ProAutoStandby : ProBase, ICloneable
    {
        private UInt32 _mValue;

        [ByteData(3)]
        public UInt32 mValue
        {
            get => _mValue;
            set => SetProperty(ref _mValue, value);
        }

        /// <summary>
        /// 自动待机时间，即发送给设备的 mValue
        /// </summary>
        public UInt32 AutoStandbyTime
        {
            get => mValue;
            // Goes through the mValue setter, so SetProperty still runs.
            set => mValue = value;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
