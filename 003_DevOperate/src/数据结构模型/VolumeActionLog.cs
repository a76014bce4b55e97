/*
 * Models a volume action log as a list of entries, each holding a uint time, byte Id, Triggers,
 * Flag and Mute values, and a float gain, tagged ByteData 1 to 6. Every property just stores what
 * it is given, so the meanings listed in the doc comments are not checked.
 */
using System.Collections.Generic;
using AppHelper.Attributes;

namespace DevOperate.数据结构模型
{
    public class VolumeActionLogModel
    {
        /// <summary>
        /// 网关32个通道的音量信息
        /// </summary>
        [ByteData(1)]
        public List<VolumeActionLogProperties> VolumeActionLogProperties
        { 
            // The auto-property starts as null; the doc speaks of 32 channels, but nothing here
            // limits how many entries the list holds.
            get;
            set; 
        }
    }

    public class VolumeActionLogProperties
    {
        private uint time;
        /// <summary>
        /// 变化的时间
        /// </summary>
        [ByteData(1)]
        public uint Time
        {
            get{return time;}
            set{time=value;}
        }

        private byte id;
        /// <summary>
        /// 变化的ID
        /// </summary>
        [ByteData(2)]
        public byte Id
        {
            get{return id;}
            set{id=value;}
        }

        /// <summary>
        /// Per its doc, 0 means MOD and 1 means CONN; a byte stores any other value unchanged.
        /// </summary>
        private byte triggers;
        /// <summary>
        /// 触发器
        /// 	触发器 0  MOD
        /// 	触发器 1  CONN
        /// 	触发器【2-256】   保留
        /// </summary>
        [ByteData(3)]
        public byte Triggers
        {
            get{return triggers;}
            set{triggers = value;}
        }

        /// <summary>
        /// Per the doc, bit 0 marks mute, so (Flag &amp; 1) != 0 tests that bit; for example, a
        /// Flag of 3 has it set.
        /// </summary>
        private byte flag;
        /// <summary>
        /// 标识
        /// 	1. bit0：静音
        /// 2. bit12：增益
        /// 	3. 该域默认为Bit0-15均为1
        /// </summary>
        [ByteData(4)]
        public byte Flag
        {
            get{return flag;}
            set{flag=value;}
        }

        /// <summary>
        /// The sense is inverted: per its doc, 1 is the default and means no gradual mute, while 0
        /// means a gradual mute.
        /// </summary>
        private byte mute;
        /// <summary>
        /// 静音
        /// 	1.  默认1 不缓静音   
        /// 	2.  0 缓静音
        /// </summary>
        [ByteData(5)]
        public byte Mute
        {
            get{return mute;}
            set{mute=value;}
        }

        /// <summary>
        /// Gain is a float holding a dB amount, so it can be negative or fractional, for example
        /// -6.5.
        /// </summary>
        private float gain;
        /// <summary>
        /// 增益
        /// 		增益的dB数
        /// </summary>
        [ByteData(6)]
        public float Gain
        {
            get{return gain;}
            set{gain=value;}
        }
    }
}
