/*
 * Implements a serial transport that reassembles incoming bytes into frames and releases a waiting
 * sender when a complete, valid frame arrives. The DataReceived handler appends bytes to a
 * 4096-byte buffer, starting at the first 0xA5 byte when the buffer is empty. It compares the
 * first 4 bytes with BuildFramesHelper.frameHeader_uint and reads a word count n at offset 12.
 * Once 16 + 4·n + 4 bytes are present, it verifies the trailing checksum. A valid frame sets
 * manualEvent, which Send waits on for up to 3 s, and is raised through DataRecieved_Event; any
 * failed check discards the whole buffer.
 */
using System;
using System.IO.Ports;
using System.Threading;
using AppHelper;
using PeltaNix.Helper;

namespace PeltaNix
{
    public class SerialPortHelper
    {
        #region 变量

        SerialPort _comPort;

        public event Action<byte[]> DataRecieved_Event;

        /// <summary>
        /// Set by the receive handler when a complete frame passes its checksum. Send resets it and
        /// waits on it, so a true result means a reply frame arrived, not merely that the bytes
        /// were written.
        /// </summary>
        ManualResetEvent manualEvent = new ManualResetEvent(false);

        #endregion

        #region 方法
        /// <summary>
        /// 构造 封装串口接收数据方法
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="budeRate"></param>
        /// <param name="dataBits"></param>
        public SerialPortHelper(string portName, int budeRate, int dataBits)
        {
            // Only configures the port and attaches the handler; Connect opens it later.
            _comPort = new SerialPort();
            _comPort.PortName = portName;
            _comPort.BaudRate = budeRate;
            // With a 2 s write timeout, a blocked write throws TimeoutException out of Send.
            _comPort.WriteTimeout = 2000;
            _comPort.ReadTimeout = 2000;
            _comPort.Handshake = Handshake.None;
            _comPort.Parity = Parity.None;
            _comPort.DataBits = dataBits;
            _comPort.StopBits = StopBits.One;
            // SerialPort raises this handler on a secondary thread, so buffer and received_count
            // are changed off the caller's thread.
            _comPort.DataReceived += DataRecieved;
        }

        /// <summary>
        /// The parameters are not used. An open port is closed and reopened with the constructor's
        /// settings, and unlike Connect(), exceptions from Open propagate to the caller.
        /// </summary>
        public bool Connect(string port, int budeRate, int dataBits)
        {
            if (_comPort.IsOpen)
            {
                _comPort.Close();
            }
            _comPort.Open();
            return _comPort.IsOpen;
        }


        /// <summary>
        /// 打开指定配置的串口
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // A failure to open, such as a missing or busy port, is swallowed and reported as
            // false through IsOpen.
            try
            {
                if (!_comPort.IsOpen)
                {
                    _comPort.Open();
                }
                return _comPort.IsOpen;
            }
            catch (Exception)
            {
                return _comPort.IsOpen;
            }

        }
        /// <summary>
        /// 获得连接状态
        /// </summary>
        /// <returns></returns>
        public bool GetConnStatus()
        {
            return _comPort.IsOpen;
        }

        public bool Send(byte[] data, int Offset, int count)
        {
            // Reset before writing so that only a frame completed after this write releases the
            // wait.
            manualEvent.Reset();
            _comPort.Write(data, Offset, count);
            // Any valid frame within 3 s counts; it is not matched to this particular request.
            bool notTO = manualEvent.WaitOne(3000);
            if (false == notTO)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Expects 16 header bytes, then size 4-byte words, then a 4-byte checksum. The sum starts
        /// at size, adds each word, and is then negated in two's complement (~x + 1). For example,
        /// size 1 with word 3 sums to 4, which must equal 0xFFFFFFFC. A frame too short for either
        /// range, or any exception, gives false.
        /// </summary>
        bool VerifyCheckSum(byte[] frame, uint size)
        {
            //校验
            try
            {
                UInt32 sumValue = size;
                //数据部分
                byte[] data = GetByteData(frame, 16, 4 * (int)size);
                if (data == null) return false;
                byte[] maxByte = new byte[4];
                for (int i = 0; i < 4 * size; i++)
                {
                    if (i % 4 == 0)
                    {
                        maxByte = new byte[4];
                    }
                    maxByte[i % 4] = data[i];
                    if (i % 4 == 3)
                    {
                        String hex = CCommon.ByteArrToStr(maxByte, 4);
                        UInt32 MaxByte = Convert.ToUInt32(hex, 16);
                        sumValue += MaxByte;
                    }
                }

                sumValue = (~sumValue) + 1;


                //对比数据
                byte[] sunBytes = GetByteData(frame, 16 + 4 * (int)size, 4);
                if (sunBytes == null) return false;
                String sunHex = CCommon.ByteArrToStr(sunBytes, 4);
                UInt32 buff = Convert.ToUInt32(sunHex, 16);
                if (sumValue == buff) return true;

            }
            catch (Exception)
            {
                return false;
            }
            return false;

        }
        #endregion
        /// <summary>
        /// 数据接收方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataRecieved(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads everything available at once; one event may carry part of a frame or more than
            // one frame.
            SerialPort sp = (SerialPort)sender;
            //先快速接收数据
            int length = sp.BytesToRead;
            byte[] dataRes = new byte[length];
            sp.Read(dataRes, 0, length);

            #region 快速接收数据校验
            //1.数据结构初步校验

            if (dataRes == null)
            {
                Array.Clear(buffer, 0, 65);
                received_count = 0;
            }
            else
            {   //数据桢长度大于指定的数据结构长度
                // If the new bytes would overflow the buffer, both the buffered bytes and this
                // chunk are discarded, and assembly restarts with the next event.
                if (received_count + dataRes.Length > buffer.Length)
                {
                    Array.Clear(buffer, 0, 65);
                    received_count = 0;
                }
                else
                {
                    if (received_count == 0)
                    {
                        // When starting a frame, bytes before the first 0xA5 are skipped. A chunk
                        // with no 0xA5 is dropped entirely, and received_count stays 0.
                        int frameStart = Array.IndexOf(dataRes, Convert.ToByte("A5", 16));
                        if (frameStart >= 0)
                        {
                            Array.Copy(dataRes, frameStart, buffer, received_count, dataRes.Length - frameStart);
                            received_count += dataRes.Length - frameStart;
                        }
                    }
                    else
                    {
                        Array.Copy(dataRes, 0, buffer, received_count, dataRes.Length);
                        received_count += dataRes.Length;
                    }
                    Array.Clear(dataRes, 0, dataRes.Length);
                    //数据合法性校验 1.前缀包头 4bytes,2.长度大于24字节
                    if (received_count < 24) return;
                    // The first 4 bytes are the header, compared after GetByteData reverses them.
                    // A mismatch throws away everything buffered.
                    byte[] headBytes = GetByteData(buffer, 0, 4);
                    String head = CCommon.ByteArrToStr(headBytes, 4);
                    uint headUint = Convert.ToUInt32(head, 16);
                    if (headBytes == null || headUint != BuildFramesHelper.frameHeader_uint)
                    {
                        Array.Clear(buffer, 0, buffer.Length);
                        received_count = 0;
                    }
                    else
                    {
                        // Bytes 12 to 15 hold the payload length as a count of 4-byte words.
                        byte[] dataLenBytes = GetByteData(buffer, 12, 4);
                        if (dataLenBytes == null)
                        {
                            return;
                        }
                        else
                        {

                            String DataLen = CCommon.ByteArrToStr(dataLenBytes, 4);
                            // The limit (4096 - 20) / 4 = 1019 words keeps the whole frame inside
                            // the buffer: 1019 words make 16 + 4076 + 4 = 4096 bytes exactly.
                            uint dataLenInt = Convert.ToUInt32(DataLen, 16);
                            //帧长度超出接收缓存
                            if (dataLenInt > (uint)(buffer.Length - 20) / 4)
                            {
                                Array.Clear(buffer, 0, buffer.Length);
                                received_count = 0;
                                return;
                            }
                            //帧长度
                            UInt32 framelen = (16 + (dataLenInt * 4) + 4);
                            //数据不完整
                            if (framelen > received_count) return;
                            // For example, n = 2 gives a framelen of 16 + 8 + 4 = 28; with fewer
                            // than 28 bytes buffered, the handler returns and waits for more. Any
                            // bytes past framelen are cleared along with the buffer below.
                            byte[] dataframes = new byte[framelen];
                            Array.Copy(buffer, 0, dataframes, 0, framelen);
                            if (IsFrameIntegrity(dataframes, dataLenInt))
                            {
                                // The event is set before the handlers run, so a waiting Send
                                // returns even while subscribers are still processing the frame.
                                received_count = 0;
                                //完整接收到数据
                                manualEvent.Set();
                                if (DataRecieved_Event != null)
                                {
                                    DataRecieved_Event(dataframes);
                                }
                                Array.Clear(buffer, 0, buffer.Length);
                            }
                            else
                            {
                                Array.Clear(buffer, 0, buffer.Length);
                                received_count = 0;
                            }
                        }
                    }
                }
            }
            #endregion           
        }
        /// <summary>
        /// 判断端口是否在本机端口序列内
        /// </summary>
        /// <param name="portName"></param>
        /// <returns></returns>
        public bool Exist(string portName)
        {
            // Uses an exact, case-sensitive match against the port names the system reports.
            string[] sSerialPortName = SerialPort.GetPortNames();
            foreach (string sName in sSerialPortName)
            {
                if (portName == sName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 关闭当前串口
        /// </summary>
        public void Close()
        {
            if (_comPort.IsOpen)
            {
                _comPort.Close();
            }
        }


        #region 数据帧合法性

        public bool isAppRunning = true;
        /// <summary>
        /// 检验数据合法性
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="Datalen"></param>
        /// <returns></returns>
        public bool IsFrameIntegrity(byte[] buffer, UInt32 Datalen)
        {
            // Integrity here means the checksum only; the caller has already checked the length.
            try
            {
                if (VerifyCheckSum(buffer, Datalen))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Reassembly state kept across DataReceived calls: buffer holds the frame being built, and
        /// received_count how many of its bytes are filled.
        /// </summary>
        byte[] buffer = new byte[4096];
        Int64 received_count = 0;
        #endregion

        /// <summary>
        /// 从帧内获取指定长度的字节
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="starIndex"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public byte[] GetByteData(byte[] frame, int starIndex, int len)
        {
            //数据长度不合规  
            if (len < 0 || starIndex < 0 || frame.Length - starIndex < len) return null;
            // Copies len bytes from starIndex in reverse order; for example, 01 02 03 04 comes
            // back as 04 03 02 01. Returns null instead of throwing when either value is negative
            // or the range runs past the end.
            byte[] ret = new byte[len];
            for (int i = 0; i < len; i++)
            {
                ret[len - 1 - i] = frame[starIndex + i];
            }
            return ret;

        }
    }
}
