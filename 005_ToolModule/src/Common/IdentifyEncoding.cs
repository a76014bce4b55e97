using System.Text;

namespace ToolModule.Common
{
    /// <summary>
    /// Guesses the encoding of a firmware file's header text: "UTF-8" when the bytes are well-formed
    /// UTF-8 holding at least one multi-byte character, else "OTHER" (the caller then reads gb2312).
    /// </summary>
    public class IdentifyEncoding
    {
        static IdentifyEncoding()
        {
            // gb2312, which the firmware tool reads and writes, is a code page .NET serves only
            // once this provider is registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public string GetEncodingName(sbyte[] data)
        {
            bool multiByte = false;
            int i = 0;
            while (i < data.Length)
            {
                byte b = (byte)data[i];
                int follow = b < 0x80 ? 0 : (b & 0xE0) == 0xC0 ? 1 : (b & 0xF0) == 0xE0 ? 2 : (b & 0xF8) == 0xF0 ? 3 : -1;
                if (follow < 0 || i + follow >= data.Length)
                    return "OTHER";
                for (int k = 1; k <= follow; k++)
                {
                    if (((byte)data[i + k] & 0xC0) != 0x80)
                        return "OTHER";
                }
                multiByte |= follow > 0;
                i += follow + 1;
            }
            return multiByte ? "UTF-8" : "OTHER";
        }
    }
}
