/*
 * Carries one DevicePassword under ByteData 1. Setting it raises no notification, since the class
 * does not derive from ProBase.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 设置设备锁密码(14)
    /// </summary>
    public class ProDeviceLockPassword : System.ICloneable
    {
        private DevicePassword _devicePassword = null;

        /// <summary>
        /// 设备锁密码
        /// </summary>
        [ByteData((byte)1)]
        public DevicePassword DevicePassword
        {
            get { return _devicePassword; }
            set { _devicePassword = value; }
        }

        public object Clone()
        {
            var member = new ProDeviceLockPassword();
            // Clone shares the DevicePassword reference with the source rather than building a new
            // one.
            member.DevicePassword = this.DevicePassword;
            return member;
        }
    }
}
