/*
 * Blocks for device locking: an 8-byte password, the UInt32 replies to lock and unlock, and the
 * current lock status.
 */
using System;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 设备锁定密码
    /// </summary>
    public class DevicePassword
    {
        /// <summary>
        /// Starts as an 8-byte array, so the block has its full size even before a password is set.
        /// </summary>
        [ByteData(1)]
        public byte[] Password { get; set; } = new byte[8];
    }

    /// <summary>
    /// 设备锁定应答
    /// </summary>
    public class DeviceLockAck
    {
        [ByteData(1)]
        public UInt32 Ack { get; set; }
    }

    /// <summary>
    /// 设备解锁应答
    /// </summary>
    public class DeviceLock_UnlockAck
    {
        [ByteData(1)]
        public UInt32 Ack { get; set; }
    }

    /// <summary>
    /// 设备锁定状态
    /// </summary>
    public class DeviceLock
    {
        [ByteData(1)]
        public UInt32 Status { get; set; }
    }
}
