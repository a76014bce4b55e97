using System;

namespace Mconsole.Commom.Communication
{
    public class SpecifiedDevice : HIDDevice
    {
        //The events for understanding the incoming data
        public event DataRecievedEventHandler DataRecieved;
        public event DataSendEventHandler DataSend;

        private byte[] outputReportBuffer;

        /// <summary>
        /// Open the specified device.
        /// </summary>
        /// <param name="vendor_id">The USB vendor ID.</param>
        /// <param name="product_id">The USB product ID.</param>
        /// <param name="pref_interface">The USB preferred interface.</param>
        /// <returns>a SpecifiedDevice.</returns>
        public static SpecifiedDevice FindSpecifiedDevice(int vendor_id, int product_id, int pref_interface)
        {
            SpecifiedDevice oNewDevice = new SpecifiedDevice();
            oNewDevice = (SpecifiedDevice)FindDevice(vendor_id, product_id, pref_interface, typeof(SpecifiedDevice));
            // outputReportBuffer stays null when the output length is 0, which makes SendData and
            // WriteData return without writing.
            if (oNewDevice != null && oNewDevice.OutputReportLength > 0)
            {
                oNewDevice.outputReportBuffer = new byte[oNewDevice.OutputReportLength];
            }
            return oNewDevice;
        }

        protected override void HandleDataReceived(byte[] oInRep)
        {
            if (DataRecieved != null)
            {
                // Raised on the processing task thread of HIDDevice, not on the caller's thread.
                DataRecieved(this, new DataRecievedEventArgs(oInRep));
            }
        }


        /// <summary>
        /// Send the feature report.
        /// </summary>
        /// <param name="data">byte array to send</param>
        public void SendData(byte[] data)
        {
            if (outputReportBuffer == null) return;
            // Clearing first keeps bytes of a longer earlier report out of this one.
            Array.Clear(outputReportBuffer, 0, OutputReportLength);
            // Data longer than OutputReportLength makes Array.Copy throw.
            Array.Copy(data, 0, outputReportBuffer, 0, data.Length);
            if (DataSend != null)
            {
                // Subscribers get the shared buffer, which the next send clears and overwrites.
                DataSend(outputReportBuffer);
            }
            Write(outputReportBuffer);
        }
        //<summary>
        //write data for device 
        //</summary>
        public void WriteData(byte[] data)
        {
            if (outputReportBuffer == null) return;
            Array.Clear(outputReportBuffer, 0, OutputReportLength);
            Array.Copy(data, 0, outputReportBuffer, 0, data.Length);
            Write(outputReportBuffer);
        }

        /// <summary>
        /// Returns 0 when no report arrives within 5 seconds.
        /// </summary>
        public int ReadData(ref byte[] outdata)
        {
            return Read(ref outdata);
        }
        //The overridden disposer to close off this device.
        protected override void Dispose(bool bDisposing)
        {
            base.Dispose(bDisposing);
        }
    }
}
