/*
 * Connects to a USB HID device through UsbHidPort and sends data to it. USBConect tries vendor and
 * product ID pairs in order and, on the first device that is present, subscribes to the port's
 * data and removal events and connects. A removal event raises ConnState_event with false. The
 * data handler signals manualEvent and copies the start of each report. The frame check, checksum
 * and byte copy helpers repeat those in SerialPortHelper.
 */
using System;
using System.Threading;

namespace Calvonia.Commom.Communication.ToolsConn
{
    /// <summary>
    /// USB通信命令汇总
    /// </summary>
    public class UsbHelper
    {
        /// <summary>
        /// The two arrays are paired by index, giving the pairs 0x28E9/0x028A and 0x28E9/0x028C,
        /// which are tried in that order.
        /// </summary>
        private static readonly int[] USB_VENDOR_ID = { 0x28E9, 0x28E9 };
        private static readonly int[] USB_PRODUCT_ID = { 0x028A, 0x028C };
        public UsbHidPort UsbPort;
        /// <summary>
        /// USB数据接收触发
        /// </summary>
        public event Action<byte[]> UseDataRecieved_Event;

        /// <summary>
        /// USB 连接状态触发
        /// </summary>
        public event Action<bool> ConnState_event;

        private bool _usbConnected;
        /// <summary>
        /// 设备连接初始化
        /// </summary>
        /// <returns></returns>
        public bool USBConect()
        {
            for (int i = 0; i < USB_VENDOR_ID.Length; i++)
            {
                // A new port object is made for each pair, and the first present device decides
                // the result: if it does not report connected 300 ms after Connect, the method
                // returns false without trying the next pair.
                UsbPort = new UsbHidPort();
                UsbPort.VendorID = USB_VENDOR_ID[i];
                UsbPort.ProductID = USB_PRODUCT_ID[i];
                if (UsbPort.CheckDevicePresent() == true)
                {
                    UsbPort.OnDataRecieved += usb_OnDataRecieved;
                    UsbPort.OnDeviceRemoved += usb_OnDeviceRemoved;

                    //理论上只要CheckDevicePresent返回true就代表已经成功连接上，拿产商给的例子
                    //例子里还会再执行一下UsbPort.Connect();看似更保险。
                    UsbPort.Connect();
                    Thread.Sleep(300);
                    if (UsbPort.USBConnected == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 数据发送
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool DataSend(byte[] data)
        {
            // Returns false when no port has been set up or the device is not present; otherwise
            // it calls Connect again and returns the result of SendData.
            if (UsbPort != null && UsbPort.CheckDevicePresent() == true)
            {
                UsbPort.Connect();
                // The send timeout is 10 seconds.
                return UsbPort.SendData(0, data, TimeSpan.FromSeconds(10));

            }
            return false;
        }



        AutoResetEvent receiveEvent;
        ManualResetEvent manualEvent = new ManualResetEvent(false);
        /// <summary>
        /// 数据接收
        /// </summary>
        /// <param name="sender"></param>
        public void usb_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            // Empty reports are ignored and do not signal.
            if (args.data.Length<1)
            {
                return;
            }

            //重置
            manualEvent.Set();
            //历史数据未被消费，休眠后再次请求
            if (received_count > 0)
                return;


            // Exactly 50 bytes are copied, so a report shorter than 50 bytes makes Array.Copy
            // throw.
            byte[] receiveData = new byte[50];
            //拿到数据
            Array.Copy(args.data, 0, receiveData, 0, 50);


        }



        /// <summary>
        /// 线程睡眠
        /// </summary>
        /// <param name="timeout"></param>
        private void Wait(int timeout)
        {
            // receiveEvent must be assigned before Wait is called, since it is dereferenced here.
            this.receiveEvent.WaitOne(timeout, false);
        }

        /// <summary>
        /// Raises only false, and only when someone has subscribed.
        /// </summary>
        public void usb_OnDeviceRemoved(object sender, EventArgs e)
        {
            if (ConnState_event != null)
            {
                ConnState_event(false);
            }
        }


        /// <summary>
        /// 关闭USB连接
        /// </summary>
        public void CloseUSB()
        {
            // UsbPort is used without a null check, so a successful USBConect must come before
            // this call; afterwards the port reference is cleared and DataSend returns false.
            UsbPort.OnDataRecieved -= usb_OnDataRecieved;
            UsbPort.OnDeviceRemoved -= usb_OnDeviceRemoved;
            Thread.Sleep(300);
            UsbPort = null;
        }

        public void GetConnStatus()
        {

        }


        #region 验证部分


        /// <summary>
        /// 检查协议格式完整性
        /// </summary>
        /// <param name="buffer">字节流</param>
        /// <param name="Datalen">数据长度</param>
        /// <returns></returns>
        public bool IsFrameIntegrity(byte[] buffer, UInt32 Datalen)
        {
            // Same rule as the serial helper: at least Datalen + 10 bytes, the PLMC header, and
            // Datalen as the UInt16 at byte 10; for Datalen 6 the frame needs 16 bytes.
            if (buffer.Length < Datalen + 10)
            {
                return false;
            }
            //校验头
            if (buffer[0] != 'P' || buffer[1] != 'L' || buffer[2] != 'M' || buffer[3] != 'C')
            {
                return false;
            }

            //校验和没写代码中没验证
            if (BitConverter.ToUInt16(buffer, 10) != Datalen)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 检验校验和是否一致
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private bool VerifyCheckSum(byte[] frame, UInt32 size)
        {
            // The 16-bit total wraps, so the check passes only when the byte sum is a multiple of
            // 65536.
            Int16 sum = 0;
            for (int i = 0; i < size; i++)
            {
                sum += frame[i];
            }
            if (sum != 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// A range past the end of frame throws.
        /// </summary>
        public byte[] GetByteData(byte[] frame, int starIndex, int len)
        {
            byte[] newFrame = new byte[len];
            Array.Copy(frame, starIndex, newFrame, 0, len);
            return newFrame;

        }





        /// <summary>
        /// The data handler checks this count and skips a report while it is above zero.
        /// </summary>
        long received_count = 0;
        byte[] buffer = new byte[100 * 1024];


    }


}
