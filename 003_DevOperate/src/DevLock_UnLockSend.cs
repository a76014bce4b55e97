using AppHelper.Attributes;
using System;
using System.Text;

namespace DevOperate
{
    /// <summary>
    /// Unlock request of a locked device: the password or RFID card ID, ASCII, NUL-padded.
    /// </summary>
    public class DevLock_UnLockSend
    {
        [ByteData(1), Length(32)]
        public byte[] CardID { get; set; } = new byte[32];

        public string CardIDInfo
        {
            get { return Encoding.ASCII.GetString(CardID).TrimEnd('\0'); }
            set
            {
                CardID = new byte[32];
                byte[] text = Encoding.ASCII.GetBytes(value ?? string.Empty);
                Array.Copy(text, CardID, Math.Min(text.Length, CardID.Length));
            }
        }
    }

    public static class DeviceLockAckExtensions
    {
        extension(DeviceLock_UnlockAck ack)
        {
            /// <summary>0 when the device unlocked.</summary>
            public uint unlock_result => ack.Ack;
        }
    }

    /// <summary>
    /// Method of a request to the device's web API.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST
    }
}
