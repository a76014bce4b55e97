namespace DevOperate.数据结构模型.Meeting
{
    /// <summary>
    /// 会议设备类型，与协议块中的 Dev_Type 字节同值（0：主机 1：射频单元 2：无线话筒，见 PairMode.Dev_Type）。
    /// </summary>
    public enum DevType_Enum : byte
    {
        Host = 0,
        RFUnit = 1,
        WirelessMic = 2,
    }
}
