/*
 * Carries one DeviceLock_UnlockAck value under ByteData 1. The class does not derive from ProBase,
 * so setting the value raises no notification.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 设备解锁确认(15)
    /// </summary>
    public class ProDeviceLock_UnlockAck : System.ICloneable
    {

        private DeviceLock_UnlockAck _deviceLock_UnlockAck = null;
        /// <summary>
        /// 解锁确认
        /// </summary>
        [ByteData((byte)1)]
        public DeviceLock_UnlockAck DeviceLock_UnlockAck
        {
            get { return _deviceLock_UnlockAck; }
            set { _deviceLock_UnlockAck = value; }
        }

        public object Clone()
        {
            var member = new ProDeviceLock_UnlockAck();
            // The reference is shared between the source and the clone; no new
            // DeviceLock_UnlockAck is made.
            member.DeviceLock_UnlockAck = this.DeviceLock_UnlockAck;
            return member;
        }
    }
}
