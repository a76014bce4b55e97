/*
 * Two effect blocks: the echo's timing, feedback, decay and filter values, and a channel's reverb
 * and echo send levels.
 */
using System;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 回声效果参数
    /// </summary>
    public class Echo_Set
    {
        /// <summary>
        /// Six floats of 4 bytes each, 24 bytes in ByteData order.
        /// </summary>
        [ByteData(1)]
        public float Echo_Time { get; set; }
        [ByteData(2)]
        public float Echo_Feedback { get; set; }
        [ByteData(3)]
        public float Echo_LF_Decay { get; set; }
        [ByteData(4)]
        public float Echo_HF_Decay { get; set; }
        [ByteData(5)]
        public float Echo_Flt_LPF { get; set; }
        [ByteData(6)]
        public float Echo_Flt_HPF { get; set; }
    }

    /// <summary>
    /// 通道的混响与回声发送参数
    /// </summary>
    public class Echo_Reverb_Channel_Set
    {
        [ByteData(1)]
        public float Rev_Level { get; set; }
        [ByteData(2)]
        public float Rev_High_Cut { get; set; }
        /// <summary>
        /// The only integer in this block; the other four fields are floats, so the block is 20
        /// bytes.
        /// </summary>
        [ByteData(3)]
        public UInt32 Rev_Type { get; set; }
        [ByteData(4)]
        public float Echo_Level { get; set; }
        [ByteData(5)]
        public float Echo_high_Cut { get; set; }
    }
}
