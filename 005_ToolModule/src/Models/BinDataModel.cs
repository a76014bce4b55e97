namespace ToolModule.Models
{
    /// <summary>
    /// One firmware image of a .bin file whose header lists its images as JSON after "固件参数：":
    /// the product ID it is for (hex text such as "0x00A10001"), its size in bytes, and the bytes
    /// read from the file.
    /// </summary>
    public class BinDataModel
    {
        public string ProId { get; set; }

        public int Size { get; set; }

        public byte[] Data { get; set; }
    }
}
