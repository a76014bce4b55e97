using System;

namespace PeltaNix
{
    /// <summary>
    /// The event-specific arguments class for use with the DataRecieved event.
    /// </summary>
    public class DataRecievedEventArgs : EventArgs
    {
        /// <summary>
        /// Copies the new data, without the leading report id byte, into the class member.
        /// </summary>
        /// <param name="newData"></param>
        public DataRecievedEventArgs(byte[] newData)
        {
            // Byte 0 is the report ID and is skipped. An empty input array gives length -1 and
            // throws.
            data = new byte[newData.Length - 1];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = newData[1 + i];
            }
        }
        /// <summary>
        /// The received bytes.
        /// </summary>
        public readonly byte[] data;
    }
}
