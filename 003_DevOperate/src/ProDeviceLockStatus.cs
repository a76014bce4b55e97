/*
 * Carries one DeviceLock value under ByteData 3, with plain get and set and no change
 * notification.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 设备锁状态(02)
    /// </summary>
    public class ProDeviceLockStatus : System.ICloneable
    {
        private DeviceLock _deviceLock = null;
        /// <summary>
        /// 开锁/闭锁/查询
        /// </summary>
        [ByteData((byte)3)]
        public DeviceLock DeviceLock
        {
            get { return _deviceLock; }
            set { _deviceLock = value; }
        }

        public object Clone()
        {
            var member = new ProDeviceLockStatus();
            // The clone points at the same DeviceLock object as the source.
            member.DeviceLock = this.DeviceLock;
            return member;
        }
    }
}
