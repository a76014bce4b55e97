/*
 * Carries one DeviceLockAck value. The class does not derive from ProBase, so setting the value
 * raises no notification.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 回复设备锁状态(13)
    /// </summary>
    public class ProDeviceLockAck : System.ICloneable
    {
        private DeviceLockAck _deviceLockAck = null;
        public DeviceLockAck DeviceLockAck
        {
            get
            { return _deviceLockAck; }
            set { _deviceLockAck = value; }
        }

        public object Clone()
        {
            var member = new ProDeviceLockAck();
            // The copy receives the same DeviceLockAck reference, not a new object.
            member.DeviceLockAck = this.DeviceLockAck;
            return member;
        }
    }
}
