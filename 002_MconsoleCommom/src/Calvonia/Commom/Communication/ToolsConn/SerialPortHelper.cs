/*
 * Wraps a SerialPort and passes received bytes to DataRecieved_Event through a background consumer
 * task. The port's DataReceived handler copies the available bytes into a shared 100 KB buffer and
 * signals a ManualResetEvent. The consumer task, started in the constructor, waits on that event,
 * raises the event with a copy of the filled part, sets the count to zero and resets the event.
 * While the count is above zero the handler reads nothing, so new bytes stay in the driver until
 * the last batch is consumed. When isAppRunning is cleared, the loop ends after its next wake-up
 * and closes the port.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
namespace Calvonia.Commom.Communication.ToolsConn
{
    public class SerialPortHelper
    {
        private SerialPort _comPort = null;
        private ManualResetEvent manualEvent;
        /// <summary>
        /// 串口数据接收触发
        /// </summary>
        public event Action<byte[]> DataRecieved_Event;
        public bool isAppRunning = true;//外部标志
        public SerialPortHelper(string portName, int budeRate, int dataBits)
        {
            _comPort = new SerialPort();
            // An empty name, zero baud rate or zero data bits fall back to COM4, 115200 and 8;
            // stop bits and parity are fixed at one and none.
            _comPort.PortName = string.IsNullOrWhiteSpace(portName) ? "COM4" : portName;
            _comPort.BaudRate = budeRate == 0 ? 115200 : budeRate;  
            _comPort.DataBits = dataBits == 0 ? 8 : dataBits;
            _comPort.StopBits = StopBits.One; 
            _comPort.Parity = Parity.None;
            _comPort.ReadBufferSize = 4096;
            _comPort.DataReceived += new SerialDataReceivedEventHandler(DataRecieved);
            _comPort.Encoding = System.Text.Encoding.Default;
            manualEvent = new ManualResetEvent(false);
            // The consumer task runs for the life of the object and waits with no timeout, so it
            // only wakes when the handler signals.
            Task consumeTask = Task.Factory.StartNew(() =>
            {
                while (isAppRunning)
                {
                    manualEvent.WaitOne(-1);
                    //消费通知
                    if (DataRecieved_Event != null &&
                        received_count > 0)
                    {
                        // Subscribers get a new array holding the first received_count bytes, so
                        // the shared buffer can be refilled after the count goes back to zero.
                        DataRecieved_Event?.Invoke(GetByteData(buffer, 0, (int)received_count));
                        received_count = 0;//消费完成，清零
                        }

                        // The reset comes after consumption, so the task sleeps until the handler
                        // signals again.
                        manualEvent.Reset();
                }
                this.Close();
            });

        }

        #region 连接方法
        /// <summary>
        /// 连接
        /// </summary>
        /// <param name="port"></param>
        /// <param name="budeRate"></param>
        /// <param name="dataBits"></param>
        /// <returns></returns>
        public bool Connect(string port, int budeRate, int dataBits)
        {
            // Unlike the constructor, this overload uses the values exactly as given, with no
            // defaults for zero or empty input.
            _comPort.PortName = port;
            _comPort.BaudRate = budeRate;
            _comPort.DataBits = dataBits;
            return Connect();
        }
        /// <summary>
        /// 连接
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // Returns false, without opening, when the name is not in SerialPort.GetPortNames; any
            // exception from Open itself reaches the caller.
            if (_comPort != null && Exist(_comPort.PortName))
            {
                //这里不要进行数据校验，不要true;
                //否则会让buff为空，无法构建缓冲信息；
                _comPort.DiscardNull = false;

                _comPort.Open();
                //串口打开后会导致DTR信号变高『相当于DTR复位『高电平」，导致STM32复位
                //所以在串口打开之后再设置DTR为低电平，这样保证了STM32不会因为串口打开再复位
                //解决办法是：在程序开始时将取消DTR信号发出
                _comPort.DtrEnable = false;
                return true;
            }
            else
                return false;
        }

        public bool GetConnStatus()
        {
            bool bResult = false;
            if (_comPort != null)
            {
                bResult = _comPort.IsOpen;
            }
            return bResult;
        }
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool Send(byte[] data, int Offset, int count)
        {
            // Returns false when the port is closed; errors from Write reach the caller.
            if (_comPort.IsOpen)
            {
                _comPort.Write(data, Offset, count);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Count of bytes in buffer not yet consumed; the handler fills it and the consumer task
        /// sets it to zero, and zero means the buffer is free.
        /// </summary>
        long received_count = 0;
        byte[] buffer = new byte[100 * 1024];
        /// <summary>
        /// 数据接收处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataRecieved(object sender, SerialDataReceivedEventArgs e)
        {
            // Without waiting bytes the handler neither signals nor reads.
            if (_comPort.BytesToRead == 0)
                return;
            //重置
            manualEvent.Set();
            //历史数据未被消费，休眠后再次请求
            if (received_count > 0)
                return;


            try
            {

                // Reads exactly the number of bytes reported as waiting; because the count is zero
                // here, they land at the start of buffer, and a failed read or copy is dropped by
                // the catch.
                byte[] currentReceiveBytes = new byte[_comPort.BytesToRead];
                _comPort.Read(currentReceiveBytes, 0, currentReceiveBytes.Length);
                Array.Copy(currentReceiveBytes, 0, buffer, received_count, currentReceiveBytes.Length);
                received_count += currentReceiveBytes.Length;
            }
            catch (Exception ex)
            {
                ;
            }

            return;



        }
        #endregion

        /// <summary>
        /// 检测某端口是否存在
        /// </summary>
        /// <returns></returns>
        public bool Exist(string portName)
        {
            try
            {
                // Port names are compared exactly, so case and spelling must match what the system
                // reports.
                string[] stringPort = SerialPort.GetPortNames();//获取所有串口
                if (stringPort != null && stringPort.Contains(portName))
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {

            if (_comPort != null)
            {
                if (_comPort.IsOpen == true)
                {
                    _comPort.Close();
                }
            }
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
            // A frame is complete when it holds at least Datalen + 10 bytes, starts with the ASCII
            // letters PLMC, and has Datalen as the UInt16 at byte 10; for Datalen 6 the frame
            // needs 16 bytes.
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
            // Bytes are summed into a 16-bit total that wraps, and the check passes only when the
            // total is a multiple of 65536; bytes 0xFF and 0x01 sum to 256 and fail.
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
        /// Copies len bytes from starIndex into a new array; a range past the end of frame throws.
        /// </summary>
        public byte[] GetByteData(byte[] frame, int starIndex, int len)
        {
            byte[] newFrame = new byte[len];
            Array.Copy(frame, starIndex, newFrame, 0, len);
            return newFrame;

        }




    }
}
