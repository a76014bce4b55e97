using AppHelper;
using AppHelper.Attributes;
using AppHelper.Extenders;

namespace DevOperate
{
    /// <summary>
    /// 网络数据基本结构
    /// </summary>
    public class CH9121_NetDataBaseModel
    {
        /// <summary>
        /// 协议Header
        /// </summary>
        [ByteData(1), Length(16)]
        public byte[] ConnHeader { get; set; } = new byte[16];
        /// <summary>
        /// 命令标签
        /// </summary>
        [ByteData(2)]
        public byte Cmd { get; set; }
        /// <summary>
        /// 设备地址
        /// </summary>
        [ByteData(3), Length(6)]
        public byte[] NetDevMAC { get; set; } = new byte[6];

        /// <summary>
        /// 主机地址
        /// </summary>
        [ByteData(4), Length(6)]
        public byte[] PCMAC { get; set; } = new byte[6];

        /// <summary>
        /// 数据长度
        /// </summary>
        [ByteData(5)]
        public byte DataLen { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        [ByteData(6), Length(255)]
        public byte[] Data { get; set; } = new byte[255];

 

    }
}
