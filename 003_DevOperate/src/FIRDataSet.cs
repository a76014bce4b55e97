/*
 * One FIR coefficient chunk; FirparamService sends chunks sorted by ChunkNo, with Channel replaced
 * by the target channel.
 */
namespace DevOperate
{
    /// <summary>
    /// FIR系数的一块：预设号、通道、块号，随后为系数(按此顺序下发)
    /// </summary>
    public class FIRDataSet
    {
        public byte PresetNo { get; set; }
        public byte Channel { get; set; }
        public byte ChunkNo { get; set; }
        public byte Unused1 { get; set; }
        public float[] Data { get; set; }
    }
}
