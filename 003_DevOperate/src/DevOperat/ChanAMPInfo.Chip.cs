namespace DevOperat
{
    /// <summary>
    /// 芯片增益类型: the kind of gain chip a channel's gain piece is; a flag each, so a row matches
    /// the pieces whose type holds all its bits.
    /// </summary>
    public enum ChannelAMPInfoType : byte
    {
        GENERAL = 0x01,
        EQUALIZER = 0x02,
        DEBUG = 0x04,
        OUTPUT = 0x08,
        INSIDEGAIN = 0x10,
        LINEBOARD = 0x20,
    }

    public partial class ChanAMPInfo
    {
        /// <summary>芯片增益类型</summary>
        public ChannelAMPInfoType Type { get; set; }

        /// <summary>该类型芯片中的片号</summary>
        public byte PieceNO { get; set; }
    }
}
