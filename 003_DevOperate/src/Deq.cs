/*
 * Three parameter blocks sent to the device: one dynamic EQ band, an EQ filter with its enable,
 * mute and lock flags, and the amplifier output mode.
 */
using System;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 动态EQ一段的参数
    /// </summary>
    public class Deq
    {
        /// <summary>
        /// Every field is a 4-byte UInt32 or float, so the ten fields make 40 bytes, ordered by
        /// their ByteData numbers.
        /// </summary>
        [ByteData(1)]
        public UInt32 Deq_Para { get; set; }
        [ByteData(2)]
        public UInt32 Deq_Index { get; set; }
        [ByteData(3)]
        public float Deq_Fs { get; set; }
        [ByteData(4)]
        public float Deq_Ff { get; set; }
        [ByteData(5)]
        public float Deq_Bw { get; set; }
        [ByteData(6)]
        public float Deq_Gain { get; set; }
        [ByteData(7)]
        public float Deq_Q { get; set; }
        [ByteData(8)]
        public UInt32 Deq_Filter { get; set; }
        [ByteData(9)]
        public UInt32 Deq_Slope { get; set; }
        [ByteData(10)]
        public UInt32 Deq_Eq { get; set; }
    }

    /// <summary>
    /// EQ锁定：滤波器参数及各自的启用、静音、锁定标志
    /// </summary>
    public class EQLock
    {
        /// <summary>
        /// Eleven 4-byte fields, 44 bytes in all; the enable, mute and lock flags are UInt32 rather
        /// than bool, so each one takes 4 bytes in the block.
        /// </summary>
        [ByteData(1)]
        public UInt32 Filter_Type { get; set; }
        [ByteData(2)]
        public UInt32 Filter_Slope { get; set; }
        [ByteData(3)]
        public float Filter_Gain { get; set; }
        [ByteData(4)]
        public UInt32 Filter_Slope_Gain_Enable { get; set; }
        [ByteData(5)]
        public float Filter_Fc { get; set; }
        [ByteData(6)]
        public UInt32 Filter_Fre_Enable { get; set; }
        [ByteData(7)]
        public float Filter_Q { get; set; }
        [ByteData(8)]
        public UInt32 Filter_Q_Enable { get; set; }
        [ByteData(9)]
        public UInt32 Filter_Enable { get; set; }
        [ByteData(10)]
        public UInt32 Filter_Mute { get; set; }
        [ByteData(11)]
        public UInt32 Filter_Lock { get; set; }
    }

    /// <summary>
    /// 功放输出模式
    /// </summary>
    public class AMPOutMode
    {
        [ByteData(1)]
        public UInt32 Mode { get; set; }
    }
}
