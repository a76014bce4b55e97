/*
 * Defines small settings objects for an EQ mode, a feedback level, a feedback switch and a camera
 * function block. Each is copied with MemberwiseClone, which gives a shallow copy. FeedBackLevel
 * and FeedBack call RaisePropertyChanged on every write, even when the value is unchanged.
 * FeedBack can also announce its switch state as an enum value.
 */
using AppHelper.Attributes;
using DevOperat;
using System;

namespace DevOperate
{
    public class EqMode : ICloneable
    {
        [ByteData(1)]
        public uint Mode { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    [Serializable]
    public class FeedBackLevel : ProBaseModel, ICloneable
    {
        private uint _level;

        [ByteData(1)]
        public uint Level
        {
            get { return _level; }
            set
            {
                _level = value;
                RaisePropertyChanged();
            }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    [Serializable]
    public class FeedBack : ProBaseModel, ICloneable
    {
        private uint _on_Off;

        /// <summary>
        /// 使能状态
        /// </summary>
        [ByteData(1)]
        public uint On_Off
        {
            get { return _on_Off; }
            set
            {
                _on_Off = value;
                RaisePropertyChanged();
            }
        }

        public event Action<Enum_Bypass_Type> StatusChangedEvent;

        public void StatusChangedInvoke()
        {
            // Only an On_Off of exactly 1 maps to 启用; 0 and any other value, such as 2, report 关闭.
            StatusChangedEvent?.Invoke(On_Off == 1 ? Enum_Bypass_Type.启用 : Enum_Bypass_Type.关闭);
        }

        /// <summary>
        /// The copy keeps the StatusChangedEvent handler list the source had at clone time, so
        /// invoking it on either object notifies those same subscribers.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// 自动增益控制
    /// </summary>
    public class CameraFunctionSet : ICloneable
    {
        /// <summary>
        /// 阈值
        /// </summary>
        [ByteData(1)]
        public float Thrd { get; set; }

        [ByteData(2)]
        public uint Attack { get; set; }

        [ByteData(3)]
        public uint Release { get; set; }

        /// <summary>
        /// 开关 输出
        /// </summary>
        [ByteData(4)]
        public byte OnOff { get; set; }

        /// <summary>
        /// 通道 输入
        /// </summary>
        [ByteData(5)]
        public byte Valid_Channel { get; set; }

        public byte GetBit(int ch)
        {
            return 0;
        }

        public byte SetBit(int ch, byte bit)
        {
            return 0;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
