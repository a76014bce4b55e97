/*
 * Plain parameter records for a device protocol. Each class numbers its members with ByteData
 * positions that start at 1 and follow declaration order, and some members also carry a PresetData
 * key. Several records start with one meaningful byte followed by reserved or unused bytes that
 * bring it to four; Uint8Val, for example, holds one value byte and three unused ones. WorkMode
 * and PresetLockParam derive from BindableBase, so setters that go through SetProperty raise
 * change notification. Both also expose plain events that callers raise by hand.
 */
using AppHelper.Attributes;
using Prism.Mvvm;
using System;
using System.Runtime.InteropServices;

namespace DevOperate
{
    public class Uint8Val : ICloneable
    {
        #region 字段
        [ByteData(1)]
        public Byte val { get; set; }

        [ByteData(2)]
        public Byte Unused1 { get; set; }

        [ByteData(3)]
        public Byte Unused2 { get; set; }

        [ByteData(4)]
        public Byte Unused3 { get; set; }
        #endregion
        #region 方法
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
    [Serializable]
    public partial class WorkMode :BindableBase, ICloneable
    {
        #region 字段

        /// <summary>
        /// Mode's setter goes through SetProperty, which raises PropertyChanged only when the new
        /// value differs from the stored one. Setting the same mode twice notifies once.
        /// </summary>
        private uint _mode;
        [PresetData("mode")]
        [ByteData(1)]
        public uint Mode
        {
            get { return _mode; }
            set { SetProperty(ref _mode, value); }
        }
        #endregion
        #region 事件属性
        public event Action<WorkMode> WorkModeChangedEvent;
        /// <summary>
        /// Passes this instance to the subscribers. The null check skips the call when no handler
        /// is attached.
        /// </summary>
        private void WorkModeChangedEvent_Invoke()
        {
            if (WorkModeChangedEvent != null)
                WorkModeChangedEvent(this);
        }
        #endregion
        #region 方法
        /// <summary>
        /// Lets outside code raise PropertyChanged for any property name, since
        /// RaisePropertyChanged itself is protected in BindableBase.
        /// </summary>
        public void RaiseProperty(string Name)
        {
            RaisePropertyChanged(Name);
        }
        #endregion
        #region 属性
        public string Channel { get; set; }
        /// <summary>
        /// OldMode is a plain auto-property with no notification. It holds whatever Mode was at the
        /// last SetOldMode call and does not follow later changes to Mode.
        /// </summary>
        public uint OldMode { get; set; }
        #endregion
        #region 方法
        public void SetOldMode()
        {
            OldMode = Mode;
        }
        public object Clone()
        {
            // MemberwiseClone also copies the event and PropertyChanged delegate fields, so the
            // clone starts with the same subscribers as the source.
            return MemberwiseClone();
        }
        #endregion
    }

    [Serializable]
    [ComVisible(true)]
    public class PresetLockParam :BindableBase
    {
        #region 字段
        private Byte _lockObject;
        [PresetData("lock_obj")]
        [ByteData(1)]
        public byte LockObject
        {
            get { return _lockObject; }
            set { SetProperty(ref _lockObject, value); }
        }
        /// <summary>
        /// Unlike LockObject, this auto-property raises no change notification.
        /// </summary>
        [PresetData("unlock_err_level")]
        [ByteData(2)]
        public Byte UnlockErrLevel { get; set; }

        [ByteData(3)]
        public Byte Reserved { get; set; }
        [ByteData(4)]
        public Byte Reserved1 { get; set; }

        private char[] _lockPassword;
        [ByteData(5)]
        public char[] LockPassword
        {
            get { return _lockPassword; }
            set
            {
                // SetProperty compares arrays by reference. Replacing the array notifies, but
                // editing its elements in place does not.
                SetProperty(ref _lockPassword, value);
            }
        }
        #endregion
        #region 事件属性
        public event Action LockObjectChanged;
        #endregion
        #region 属性
        public string PasswordText
        {
            get
            {
                string str = "";
                // A null password gives an empty string. Otherwise every null character ('\0') is
                // left out, and so is the trailing '0' padding the lock is sent with (ToLock pads
                // to 12 with '0'), so a password's own trailing zeros go with it.
                if (LockPassword == null) return "";
                // Example: {'a','b','0','0','\0'} keeps "ab00" here, and TrimEnd then returns
                // "ab".
                for (int i = 0; i < LockPassword.Length; i++)
                {
                    if (LockPassword[i] != '\0')
                        str += LockPassword[i];
                }
                return str.TrimEnd('0');
            }
        }

        /// <summary>
        /// 以预设锁定帧的格式读出本参数
        /// </summary>
        public ProPresetLock RFPresetLock => new ProPresetLock { LockObject = LockObject, UnlockErrLevel = UnlockErrLevel, Reserved = Reserved, LockPassword = LockPassword };

        /// <summary>
        /// 以锁定密码帧的格式读出本参数
        /// </summary>
        public ProLockPassword RFLockPassword => new ProLockPassword { LockObject = LockObject, UnlockErrLevel = UnlockErrLevel, Reserved = Reserved };
        #endregion
        #region 方法
        /// <summary>
        /// The LockObject setter never raises LockObjectChanged, so callers call this after
        /// changing the lock object. The handler gets no arguments.
        /// </summary>
        public void SetLockObject()
        {
            if (LockObjectChanged != null)
                LockObjectChanged();
        }
        /// <summary>
        /// The copy shares the same LockPassword array as the source, so editing its characters
        /// affects both.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }

    /// <summary>
    /// State is a value-type field, so Clone yields a fully independent copy.
    /// </summary>
    public class RemoteCtrl
    {
        #region 字段
        [ByteData(1)]
        public UInt32 State { get; set; }
        #endregion
        #region 方法
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
     
    /// <summary>
    /// Baud is a single value-type field, so the clone fully separates from the source.
    /// </summary>
    public class DevBaudrate:ICloneable
    {
        #region 字段
        [ByteData(1)]
        public UInt32 Baud { get; set; }
        #endregion

        #region 方法
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }

    /// <summary>
    /// Positions 1 to 8 are single bytes. Custom_CMD follows at position 9 and is marshalled as a
    /// fixed 20-byte block, but the field itself starts as null and the class does not size it.
    /// </summary>
    public class CameraChannelSetNew
    {
        // 摄像头开关
        [ByteData(1)]
        public Byte OnOff;
        // 对应麦 1/2/3/4
        [ByteData(2)]
        public Byte MicNo;
        // 优先级  1 自动  2 指定跟踪 
        [ByteData(3)]
        public Byte Priority;
        // 串口类型 
        [ByteData(4)]
        public Byte SerialType;
        // 摄像头地址
        [ByteData(5)]
        public Byte CameraAddr;
        // 摄像头协议类型  1- Visca 2- Pelco D 3- Pelco P 4- 自定义
        [ByteData(6)]
        public Byte Protocal;
        // 摄像头对应预置位
        [ByteData(7)]
        public Byte PresetNo;
        // 预留
        [ByteData(8)]
        public Byte Reserved;
        // 自定义控制指令集
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        [ByteData(9)]
        public Byte[] Custom_CMD;
    }

    /// <summary>
    /// Four single bytes come before four float values. Every setter stores its value as given,
    /// with no range check and no notification.
    /// </summary>
    public class CameraFunctionSetNew
    {
        private byte _defaultMic;
        [ByteData(1)]
        public byte DefaultMic
        {
            get { return _defaultMic; }
            set
            {
                _defaultMic = value;
            }
        }

        [ByteData(2)]
        public byte Reserved1 { get; set; }

        [ByteData(3)]
        public byte Reserved2 { get; set; }

        [ByteData(4)]
        public byte Reserved3 { get; set; }

        private float _threshold;

        private float _speechSpace;

        private float _switchTime;

        private float _duration;

        [ByteData(5)]
        public float Threshold
        {
            get { return _threshold; }
            set
            {
                _threshold = value;
            }
        }

        [ByteData(6)]
        public float SpeechSpace
        {
            get { return _speechSpace; }
            set
            {
                _speechSpace = value;
            }
        }
        [ByteData(7)]
        public float SwitchTime
        {
            get { return _switchTime; }
            set
            {
                _switchTime = value;
            }
        }

        [ByteData(8)]
        public float Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
            }
        }
    }

    // 摄像头跟踪指定麦指令
    public class CameraTrackMicGet
    {
        // 对应麦取值范围： 1- 4
        [ByteData(1)]
        public byte MicNo { get; set; }

        /// <summary>
        /// These three reserved bytes follow MicNo and bring the record to four bytes.
        /// </summary>
        [ByteData(2)]
        public Byte Reserved1 { get; set; }
        [ByteData(3)]
        public Byte Reserved2 { get; set; }
        [ByteData(4)]
        public Byte Reserved3 { get; set; }
    }


    /// <summary>
    /// Declares no members, so an instance carries no data.
    /// </summary>
    public class CamTrackCommParamGet
    {
    }
}
