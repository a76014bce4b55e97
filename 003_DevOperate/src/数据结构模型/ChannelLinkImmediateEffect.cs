/*
 * Holds one channel-link request as eight single-byte properties, tagged with ByteData indices 1
 * to 8 in declaration order, plus an int ChannelNo that carries no ByteData tag. Each property
 * only reads and writes its backing field, so none of the documented ranges is enforced.
 */
using AppHelper.Attributes;

namespace DevOperate.数据结构模型
{
    /// <summary>
    /// 通道链接立即生效结构体
    /// </summary>
    public class ChannelLinkImmediateEffect
    {
        /// <summary>
        /// The doc gives 1 to 8, but a byte holds 0 to 255 and the setter stores any value as
        /// given.
        /// </summary>
        private byte presetNO;
        /// <summary>
        /// 预置NO（从1到8）
        /// </summary>
        [ByteData(1)]
        public byte PresetNO
        {
            get{return presetNO;}
            set{presetNO=value;}
        }

        private byte groupno;
        /// <summary>
        /// Group号（4个Group从1到4)
        /// </summary>
        [ByteData(2)]
        public byte GroupNo
        {
            get{return groupno;}
            set{groupno=value;}
        }

        private byte channeltype;
        /// <summary>
        /// 通道类型
        /// </summary>
        [ByteData(3)]
        public byte ChannelType
        {
            get{return channeltype;}
            set{channeltype=value;}
        }

        /// <summary>
        /// Main channel is documented as 0 to 15, so it is zero-based, unlike PresetNO and GroupNo,
        /// which start at 1.
        /// </summary>
        private byte mainchannel;
        /// <summary>
        /// 主通道号(0~15)
        /// </summary>
        [ByteData(4)]
        public byte MainChannel
        {
            get{return mainchannel;}
            set{mainchannel=value;}
        }

        /// <summary>
        /// Per its doc, 0 removes the link and 1 makes it; other byte values are stored unchanged.
        /// </summary>
        private byte onoff;
        /// <summary>
        /// 0/1解除关联/关联
        /// </summary>
        [ByteData(5)]
        public byte OnOff
        {
            get{return onoff;}
            set{onoff=value;}
        }

        /// <summary>
        /// Unused3 to Unused5 fill indices 6 to 8; a new instance leaves them at the byte default
        /// of 0, which matches their documented value.
        /// </summary>
        private byte unused3;
        /// <summary>
        /// 置0
        /// </summary>
        [ByteData(6)]
        public byte Unused3
        {
            get{return unused3;}
            set{unused3=value;}
        }

        private byte unused4;
        /// <summary>
        /// 置0
        /// </summary>
        [ByteData(7)]
        public byte Unused4
        {
            get{return unused4;}
            set{unused4=value;}
        }

        private byte unused5;
        /// <summary>
        /// 置0
        /// </summary>
        [ByteData(8)]
        public byte Unused5
        {
            get{return unused5;}
            set{unused5=value;}
        }
        /// <summary>
        /// 通道1
        /// </summary>
        public int ChannelNo {get;set;}
    }
}
