using System;
using Microsoft.Win32.SafeHandles;
using Mconsole.Commom.Communication;

namespace PeltaNix
{
    /// <summary>
    /// Specific device communications for the attached HID device.
    /// </summary>
    public class SpecifiedDevice : HIDDevice
    {
        #region private data

        /// <summary>
        /// Sets up the send buffer.
        /// </summary>
        private byte[] outputReportBuffer;

        #endregion

        #region events
        /// <summary>
        /// Event delegate to inform any third parties that data has been received
        /// </summary>
        public event DataRecievedEventHandler DataRecieved;

        /// <summary>
        /// Event delegate to inform any third parties that data has been transmitted
        /// </summary>
        public event DataSendEventHandler DataSend;
        #endregion

        #region methods
        /// <summary>
        /// Finds a specific device from the controlling Finder's variables.
        /// </summary>
        /// <param name="vendor_id">Vendor ID (VID) of the specified HID device to search for</param>
        /// <param name="product_id">Product ID (PID) of the specificed HID device to search for</param>
        /// <param name="pref_interface">The preferred interface to work with </param>
        /// <returns>A reference to the first available HIDDevice which matches the supplied VID/PID
        /// combination.</returns>
        static public SpecifiedDevice FindSpecifiedDevice(int vendor_id, int product_id, int pref_interface)
        {
            return (SpecifiedDevice)HIDDevice.FindDevice(vendor_id, product_id, pref_interface, typeof(SpecifiedDevice));
        }

        /// <summary>
        /// Handles received data.  Allocates an EventArgs class and sends the data, if 
        /// any.
        /// </summary>
        /// <param name="oInRep">The received input report.</param>
        protected override void HandleDataReceived(byte[] oInRep)
        {
            if (DataRecieved != null)
            {
                DataRecieved(this, new DataRecievedEventArgs(oInRep));
            }
        }

        /// <summary>
        /// Base SendData function that communicates with the specified device.
        /// </summary>
        /// <param name="data">The byte array to be sent to the underlying HID device.  Must hold at least
        /// OutputReportLength - 1 bytes.</param>
        public void SendData(byte[] data)
        {
            // Byte 0 stays zero as the report ID, and data goes into bytes 1 to OutputReportLength
            // - 1. This loop is outside the try, so an array that is too short throws to the
            // caller.
            outputReportBuffer = new byte[OutputReportLength];
            for (int i = 0; i < OutputReportLength - 1; i++)
            {
                outputReportBuffer[i + 1] = data[i];
            }
            try
            {
                // Failures are only printed to the console. The caller is not told and DataSend is
                // not raised.
                Write(outputReportBuffer);
                if (DataSend != null)
                {
                    DataSend(this, EventArgs.Empty);
                }
            }
            catch (HIDDeviceException errEx)
            {
                Console.WriteLine(errEx.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Sends data as consecutive reports of OutputReportLength - 1 payload bytes. With
        /// OutputReportLength 65, 100 bytes pad to 128, giving two reports where the second ends in
        /// 28 zeros.
        /// </summary>
        public void WriteData(byte[] data)
        {
            /*1.数据长度补齐到 OutputReportLength - 1 的倍数，不足补0
             *2.按 OutputReportLength - 1 字节分包循环发送
             * */
            try
            {
                // One buffer is reused for every report. Bytes 1 to len are rewritten each round,
                // so nothing stale carries over.
                outputReportBuffer = new byte[OutputReportLength];
                int hd_len = data.Length;
                int len = OutputReportLength - 1;
                // Rounds hd_len up to the next multiple of len. Empty data stays at 0 and sends no
                // report.
                while (hd_len % len != 0)
                    hd_len++;
                for (int i = 0; i < hd_len; i++)
                {
                    int offset = i % len;
                    if (i < data.Length)
                    {
                        outputReportBuffer[offset + 1] = data[i];
                    }
                    else
                    {
                        outputReportBuffer[offset + 1] = 0;
                    }
                    if ((i + 1) % len == 0)
                    {
                        Write(outputReportBuffer);
                    }
                }
                // Raised once after all chunks, even when nothing was written.
                if (DataSend != null)
                {
                    DataSend(this, EventArgs.Empty);
                }
            }
            catch (HIDDeviceException errEx)
            {
                // Errors are swallowed here, so UsbHelper.DataSend still waits for a reply and
                // reports the failure only as a timeout.
                Console.WriteLine(errEx.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public int ReadData(ref byte[] outdata)
        {
            return Read(ref outdata);
        }

        /// <summary>
        /// Class-specific dispose function.
        /// </summary>
        /// <param name="bDisposing"></param>
        protected override void Dispose(bool bDisposing)
        {
            base.Dispose(bDisposing);
        }
        #endregion
    }
}
