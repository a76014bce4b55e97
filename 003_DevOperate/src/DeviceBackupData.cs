/*
 * Holds the header values of a device backup (a version number, an unsigned device ID and a
 * remark) as plain fields behind properties, hidden from the debugger.
 */
using AppHelper.Attributes;


using System.Diagnostics;

namespace DevOperate
{
    public class DeviceBackupData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _version;
        /// <summary>
        /// Unsigned, so IDs above int.MaxValue fit without a sign.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _deviceId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _remark;

        /// <summary>
        /// dsp配置文件版本号
        /// </summary>
        public int Version { get => _version; set => _version = value; }

        /// <summary>
        /// 设备唯一ID  
        /// </summary>
        public uint DeviceID { get => _deviceId; set => _deviceId = value; }

        /// <summary>
        /// 备注 
        /// </summary>
        public string Remark { get => _remark; set => _remark = value; }
    }
}
