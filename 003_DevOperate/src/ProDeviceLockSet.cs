/*
 * Pairs a DeviceLockAck lock switch (ByteData 1) with a DevicePassword (ByteData 2) in one object.
 * Neither setter raises a notification.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 设置设备锁(12)
    /// </summary>
    public class ProDeviceLockSet : System.ICloneable
    {
        /// <summary>
        /// Both fields start null and stay null until a caller sets them.
        /// </summary>
        private DeviceLockAck _devicehasLock = null;
        private DevicePassword _devicePassword = null;

        /// <summary>
        /// 设备锁开关
        /// 是否锁定/无锁
        /// </summary>
        [ByteData((byte)1)]
        public DeviceLockAck DevicehasLock
        {
            get { return _devicehasLock; }
            set { _devicehasLock = value; }
        }

        /// <summary>
        /// 设备锁密码
        /// </summary>
        [ByteData((byte)2)]
        public DevicePassword DevicePassword
        {
            get { return _devicePassword; }
            set { _devicePassword = value; }
        }

        public object Clone()
        {
            var member = new ProDeviceLockSet();
            // Both references are copied as they are, so the source and the clone share the same
            // two objects.
            member.DevicehasLock = this.DevicehasLock;
            member.DevicePassword = this.DevicePassword;
            return member;
        }
    }
}
