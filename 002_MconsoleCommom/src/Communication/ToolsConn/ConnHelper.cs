/*
 * Wraps one device connection under the key _key, routing status queries, closing and sending to a
 * USB or serial-port helper according to the connection type stored by the last Open call.
 * Received bytes are queued in a dictionary of queues keyed by connection key, which is supplied
 * by the constructor and shared with the caller. GetConnStatus reads the helper matching that
 * type, or for wifi a flag that SetConnStatus, CloseConn and the USB send callback maintain.
 */
using DevOperate;
using Mconsole.Commom.Communication.ToolsConn.Interface;
using System.Collections.Concurrent;
using System.Collections.Generic;


namespace Mconsole.Commom.Communication.ToolsConn
{
    public class ConnHelper : IConnect
    {
        private Enum_ConnectType _connType;//连接类型
        public UsbHelper _connUsb;
        public TcpHelper _connTCP;
        public UDPHelper _connUDP;
        public int _netPort;//远程端口
        public string _IP;//远程地址
        public int _LocationPort;//本地端口
        public string _LocationIP;//本地地址
        public SerialPortHelper _connSerialPort;
        public string _portName;//串口名
        public int _budeRate;//波特率
        public int _dataBits;//数据位
        private bool _IsConnect;//连接状态
        public string _key;//唯一标识
        private bool IsClose;//销毁原因
        /// <summary>
        /// The dictionary is kept as the same instance the caller passed, so queues added on either
        /// side are visible to both. It needs a queue under key (see FrameListAdd) before
        /// DataRecievedAdd is called.
        /// </summary>
        public ConnHelper(string key, ConcurrentDictionary<string, ConcurrentQueue<byte[]>> data)
        {
            _key = key;
            DataRecievedList = data;
        }
        public string GetConnName()
        {
            return _key;
        }
        /// <summary>
        /// Each type reads a different source: Enum_ConnectType.红外 asks the serial-port helper, usb
        /// asks the USB helper, wifi returns the stored flag, and any other type gives false. A
        /// missing helper also gives false.
        /// </summary>
        public bool GetConnStatus()
        {
            if (_connType == Enum_ConnectType.红外)
                return _connSerialPort == null ? false : _connSerialPort.GetConnStatus();
            if (_connType == Enum_ConnectType.wifi)
                return _IsConnect;
            if (_connType == Enum_ConnectType.usb)
                return _connUsb == null ? false : _connUsb.GetConnStatus();
            else
                return false;
        }
        /// <summary>
        /// Of the three types, only wifi reads this flag back in GetConnStatus.
        /// </summary>
        public void SetConnStatus(bool state)
        {
            _IsConnect = state;
        }
        /// <summary>
        /// 连接通讯
        /// </summary>
        /// <param name="connType">需要连接的类型</param>
        /// <returns></returns>
        public bool OpenConn(Enum_ConnectType connType)
        {
            _connType = connType;
            if (connType == Enum_ConnectType.wifi)
                return false;
            else if (connType == Enum_ConnectType.usb)
                return OpenConnUSB(connType);
            return false;
        }
        public bool OpenConnUSB(Enum_ConnectType connType)
        {
            _connType = connType;
            if (connType == Enum_ConnectType.usb)
            {
                var obj = UsbHelper.ConnInit();
                return false;
            }          
            return false;
        }
        /// <summary>
        /// 开始链接Tcp
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="connType">连接类型</param>
        /// <returns></returns>
        public bool OpenConnTCP(string ip, Enum_ConnectType connType)
        {
            _connType = connType;
            if (connType == Enum_ConnectType.wifi)
            {
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Only the helper that matches the current type is disconnected, but the flag is cleared
        /// in every case, even when no helper is set.
        /// </summary>
        public void CloseConn()
        {
            if (_connType == Enum_ConnectType.wifi && _connTCP != null)
                _connTCP.DisConn();
            else if (_connType == Enum_ConnectType.usb && _connUsb != null)
                _connUsb.DisConn();
            _IsConnect = false;
        }
        /// <summary>
        /// TryAdd leaves an existing queue untouched, so a second call for the same key keeps any
        /// data already queued.
        /// </summary>
        public void FrameListAdd(string key)
        {
            DataRecievedList.TryAdd(key, new ConcurrentQueue<byte[]>());
        }
        public ConcurrentDictionary<string, ConcurrentQueue<byte[]>> GetDataRecievedList()
        {
            return DataRecievedList;
        }
        #region 数据处理
        private ConcurrentDictionary<string, ConcurrentQueue<byte[]>> DataRecievedList;
        /// <summary>
        /// The indexer is used instead of TryAdd, so this throws KeyNotFoundException when no queue
        /// exists yet for _key.
        /// </summary>
        public void DataRecievedAdd(byte[] data)
        {
            DataRecievedList[_key].Enqueue(data);
        }
        /// <summary>
        /// A frame is sent only for the usb type when a USB helper exists. The callback passes the
        /// helper's reported link state to SetConnStatus. Every other case returns false without
        /// sending.
        /// </summary>
        public bool DataSending(DataFrame data)
        {
            if (_connType == Enum_ConnectType.wifi)
                return false;
            else if (_connType == Enum_ConnectType.usb)
            {
                if (_connUsb != null)
                    return _connUsb.DataSend(delegate (bool state)
                    {
                        SetConnStatus(state);
                    }, data);
            }
            else
                return false;
            return false;
        }
        #endregion
    }
}
