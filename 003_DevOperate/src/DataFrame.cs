namespace DevOperate
{
    /// <summary>
    /// 一帧收发数据
    /// </summary>
    public partial class DataFrame
    {
        /// <summary>
        /// 帧数据
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// 有效数据在 Data 中的起点
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// 有效数据长度
        /// </summary>
        public int Size { get; set; }
    }
}
