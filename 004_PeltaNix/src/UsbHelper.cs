/*
 * Connects to the first present HID device from a fixed list of vendor and product id pairs,
 * rebuilds frames from its incoming reports, and lets DataSend wait for a frame to arrive. Reports
 * are appended into a 4096-byte buffer starting at the first 0xA5 byte. Once the header, length
 * field and checksum check out, the frame is raised through UseDataRecieved_Event and manualEvent
 * is set. DataSend resets that event before writing and waits on it. USBConect must succeed before
 * DataSend, and CloseUSB undoes it, including when the device is removed.
 */
using DevOperate;
using PeltaNix.Helper;
using System;
using System.Threading;

namespace PeltaNix
{
    public class UsbHelper
    {
        private AutoResetEvent receiveEvent = new AutoResetEvent(false);
        private ManualResetEvent manualEvent = new ManualResetEvent(false);
        public UsbHidPort UsbPort;
        
        /// <summary>
        /// Reassembly buffer; received_count is the number of bytes held from index 0, and every
        /// discard path sets it back to 0.
        /// </summary>
        byte[] buffer = new byte[4096];
        private long received_count = 0;
        private bool _usbConnected = false;
		/// <summary>
		/// Paired by index with USB_PRODUCT_ID, so both arrays must keep the same length.
		/// </summary>
		private static readonly int[] USB_VENDOR_ID = new int[] { 0x28E9, 0x28E9 };
		private static readonly int[] USB_PRODUCT_ID = new int[] { 0x028A, 0x028C };
        public event Action<byte[]> UseDataRecieved_Event;
        public bool USBConect()
        {
            // A call while already connected returns false, the same result as finding no device,
            // and keeps the existing port.
            if (_usbConnected)
            {
                return false;
            }
            UsbPort = new UsbHidPort();
            UsbPort.PreferredInterface = 256;
            // Pairs are tried in order and the loop stops at the first one that yields a device;
            // if none does, SpecifiedDevice stays null and the method returns false.
            for (int i = 0; i < USB_VENDOR_ID.Length; i++)
            {
                UsbPort.VendorId = USB_VENDOR_ID[i];
                UsbPort.ProductId = USB_PRODUCT_ID[i];
                UsbPort.CheckDevicePresent();
                if (UsbPort.SpecifiedDevice != null)
                {
                    break;
                }
            }
            if (UsbPort.SpecifiedDevice == null)
                return false;
            //开始事件
            UsbPort.SpecifiedDevice.DataRecieved += new DataRecievedEventHandler(usb_OnDataRecieved);
            UsbPort.SpecifiedDevice.OnDeviceRemoved += new EventHandler(usb_OnDeviceRemoved);
            _usbConnected = true;
            return true;
        }
        //通讯发送数据
        public bool DataSend(byte[] data)
        {
            try
            {
                // The event is reset before writing so a frame from earlier does not count for
                // this send. The wait then blocks up to 3000 ms for usb_OnDataRecieved to set it.
                // A null UsbPort throws inside the try and also gives false.
                manualEvent.Reset();
                UsbPort.SpecifiedDevice.WriteData(data);
                bool signal = manualEvent.WaitOne(3000);
                if (!signal)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        //通讯接受数据
        public void usb_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            byte[] get_data = args.data;
           
            if (get_data == null)
            {
                // Only the first 65 bytes are zeroed, but resetting the count means stale bytes
                // past it are never read before being overwritten.
                System.Array.Clear(this.buffer, 0, 65);
                received_count = 0;
                return;
            }

            //帧缓存区大小是 4096  防止缓存区溢出  
            if (received_count + get_data.Length > buffer.Length)
            {
                // A report that would run past the 4096-byte buffer discards the whole partial
                // frame, including the bytes already held.
                System.Array.Clear(this.buffer, 0, 65);
                received_count = 0;
                return;
            }
            if (received_count == 0)
            {
                //接收数据头判断包头 A5
                int frameHeaderIndex = Array.IndexOf<byte>(get_data, System.Convert.ToByte("A5", 16));
                if (frameHeaderIndex >= 0)
                {
                    System.Array.Copy(get_data, frameHeaderIndex, this.buffer, received_count, get_data.Length - frameHeaderIndex);
                    received_count += get_data.Length - frameHeaderIndex;
                }
            }
            else
            {
                //获取数据保存buffer   原因   有的包比较长收到的数据会分2次发送
                System.Array.Copy(get_data, 0, this.buffer, received_count, get_data.Length);
                received_count += get_data.Length;
            }  
       
            //清空当前数组
            Array.Clear(get_data, 0, get_data.Length);

            //接收区小于24个数据直接返回
            if (received_count < 24)
                return;

            //判读包头为A5
            byte[] frameHeader = GetByteData(buffer, 0, 4);
            // The four header bytes, reversed by GetByteData, go through ByteArrToStr and are
            // parsed as hexadecimal. A mismatch with frameHeader_uint discards everything held.
            string bufferData = AppHelper.CCommon.ByteArrToStr(frameHeader, 4);
            uint dat_uint = System.Convert.ToUInt32(bufferData, 16);
            if (frameHeader == null || dat_uint != BuildFramesHelper.frameHeader_uint)
            {
                Array.Clear(this.buffer, 0, 4096);
                received_count = 0;
                return;
            }

            //判断包体长度是否超过接收Buffer的总长度（这样会导致收到半包数据也进行解析）
            byte[] packSizeArry = GetByteData(buffer, 12, 4);
            if(packSizeArry == null)
            {
                return;
            }
            string PackSizeStr = AppHelper.CCommon.ByteArrToStr(packSizeArry,4);
            uint PackSize = System.Convert.ToUInt32(PackSizeStr,16);
            //帧长度是包头16 + PackSize*4字节的数据 + 4字节的校验码   
            uint FrameLen = (uint)(16 + PackSize * 4 + 4);
            if (FrameLen > received_count)
                return;
            //完整帧  
            byte[] OnceFrame = new byte[FrameLen];
            //拷贝获取的包复制到实际跳转包
            System.Array.Copy(buffer, 0, OnceFrame, 0, FrameLen);
            //数据总和CheckSum 校验  
            if (IsFrameIntegrity(OnceFrame,PackSize))
            {
                // The count is reset before signalling, so any bytes held beyond FrameLen are
                // dropped along with the frame.
                this.received_count = 0;
                //添加手动复位通知
                manualEvent.Set();
                if (UseDataRecieved_Event != null)
                {
                    UseDataRecieved_Event(OnceFrame);
                }
                //解析后清空buffer
                Array.Clear(this.buffer, 0, 4096);
            }
            else
            {
                Array.Clear(this.buffer, 0, 4096);
                this.received_count = 0;
            }
        }

        private void Wait(int timeout)
        {
        }

        //USB设备移除
        public void usb_OnDeviceRemoved(object sender, System.EventArgs e)
        {
            CloseUSB();
        }

        //关闭USB
        public void CloseUSB()
        {
            _usbConnected = false;
            if (UsbPort == null) return;
            if (UsbPort.SpecifiedDevice == null) return;
            UsbPort.SpecifiedDevice.Dispose();
            UsbPort = null;
        }
        public void GetConnStatus()
        {

        }

        /// <summary>
        /// 判断数据包是否完整
        /// </summary>
        /// <param name="buffer">数据缓存</param>
        /// <param name="Datalen">数据包个数</param>
        /// <returns>false:丢弃不用，true保存使用</returns>
        public bool IsFrameIntegrity(byte[] buffer, uint Datalen)
        {
            try
            {
                if (VerifyCheckSum(buffer, Datalen) == true)
                    return true;
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the checksum check is logged and the frame is treated as
                // invalid.
                AppHelper.LogHelper.WriteLog(CSysMess.DBConnecting, ex);
                return false;
            }
        }
		///   <summary>   
		///   校验方法   
		///   </summary>   
		///   <param   name="frame">帧数据，含校验</param>   
		///   <param   name="size">frame中含多少个4字节数据</param>   
		///   <returns></returns>   
		private bool VerifyCheckSum(byte[] frame, uint size)
        {
            try
            {
                //运算累加和
                uint sum = size;
                //截掉帧头（16字节）和帧尾（4字节）
                byte[] Frame16 = this.GetByteData(frame, 16, (int)(4 * size));
                if (Frame16 == null)
                    return false;
                byte[] ByteSmallEndianInt = new byte[4];
                for (int i = 0; i < 4 * size; i++)
                {
                    //每4个字节获取byte[] 然后转换为uint
                    if (i % 4 == 0)
                    {
                        ByteSmallEndianInt = new byte[4];
                    }
                    ByteSmallEndianInt[i % 4] = Frame16[i];
                    if (i % 4 == 3)
                    {
                        string one = AppHelper.CCommon.ByteArrToStr(ByteSmallEndianInt, 4);
                        uint datauint = System.Convert.ToUInt32(one, 16);
                        sum += datauint;
                    }
                }
                //累加完后，取反加1   ~按位取反  其实只要满足取反加1即可
                sum = ~sum + 1;
                //获取最后的四个字节进行对比
                byte[] Frame_CheckSum = this.GetByteData(frame, 16 + (int)(4 * size), 4);
                if (Frame_CheckSum == null)
                    return false;
                string FCSStr = AppHelper.CCommon.ByteArrToStr(Frame_CheckSum, 4);
                uint checksum = Convert.ToUInt32(FCSStr, 16);
                if (sum == checksum)
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }
        //获取byte[]中的一段
        public byte[] GetByteData(byte[] frame, int starIndex, int len)
        {
            // Returns the slice in reverse byte order, or null if it runs past the end. For
            // example, bytes 01 02 03 04 from index 0 with length 4 become 04 03 02 01.
            byte[] temp = new byte[len];
            if (frame.Length < starIndex + len)
                return null;
            for (int i = 0; i < len; i++)
            {
                temp[len - 1 - i] = frame[starIndex + i];
            }
            return temp;
        }
    }
}
