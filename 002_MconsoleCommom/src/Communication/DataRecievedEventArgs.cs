/*
 * Carries one received report's raw bytes, unchanged, to subscribers of a data-received event.
 */
using System;

namespace Mconsole.Commom.Communication
{
    public class DataRecievedEventArgs : EventArgs
    {
        public readonly byte[] data;
        public DataRecievedEventArgs(byte[] newData)
        {
            this.data = newData;
        }
    }
}
