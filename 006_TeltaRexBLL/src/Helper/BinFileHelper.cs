using System;

namespace TeltaRex.Helper
{
    /// <summary>
    /// Firmware file helpers.
    /// </summary>
    public class BinFileHelper
    {
        /// <summary>
        /// Hex text to bytes in text order, two digits a byte: "0A1B" gives 0x0A, 0x1B. Spaces are
        /// ignored and an odd last digit stands alone.
        /// </summary>
        public static byte[] StrToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            byte[] bytes = new byte[(hexString.Length + 1) / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hexString.Substring(i * 2, Math.Min(2, hexString.Length - i * 2)), 16);
            }
            return bytes;
        }
    }
}
