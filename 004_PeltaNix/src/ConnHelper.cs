/*
 * Wraps one device link over serial port, USB, TCP or UDP behind IConnect, identified by a string
 * key. OpenConn, OpenConnUSB or OpenConnTCP picks the transport from fields set beforehand
 * (_portName, _budeRate, _IP, _netPort, _locationIP, _locationPort). It then creates that
 * transport's helper, subscribes DataRecievedAdd to its receive event and records _IsConnect.
 * Received frames go into the queue under _key in a dictionary the creator passes in and keeps
 * sharing. DataSending and CloseConn dispatch on the stored _connType and do nothing unless
 * _IsConnect is true.
 */
using AppHelper;
using DevOperate;
using PeltaNix.Helper;
using PeltaNix.Model;
using SuperSocket.ClientEngine;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Net;
using System.Threading;

namespace PeltaNix
{
    /// <summary>
    /// 连接实例
    /// </summary>
    public class ConnHelper : IConnect
    {
        #region 变量

        //USB
        public UsbHelper _connUsb;
        //NetTcp
        public TcpHelper _connTCP;
        //NetTcp IP
        public string _IP;
        //UDP
        public UDPHelper _connUDP;
        //UDP IP
        public string _locationIP;
        //SerialPort
        public SerialPortHelper _connSerialPort;
        //SerialPort PortName
        public string _portName;
        //SerialPort Bude
        public int _budeRate;
        //网络端口
        public int _netPort = 8234;
        //本地端口
        public int _locationPort = 0;
        //SerialPort DataBits
        public int _dataBits = 8;



        /// <summary>
        /// Key under which this link's received frames are queued in DataRecievedList. A queue must
        /// already exist for it, created by FrameListAdd or ConnManage.SendFrameListAdd, before any
        /// frame can be stored.
        /// </summary>
        public string _key;
        //接收缓存列表
        ConcurrentDictionary<string, ConcurrentQueue<byte[]>> DataRecievedList;
        /// <summary>
        /// 连接状态
        /// </summary>
        public bool _IsConnect { get; set; } = false;
        //连接类型
        private ConnType _connType = ConnType.USB;
        //搜索IP
        private IPEndPoint _AnyIP;
        #endregion
        /// <summary>
        /// Keeps a reference to the caller's dictionary rather than a copy, so queues added or
        /// removed through it elsewhere are seen here. No transport is opened until OpenConn runs.
        /// </summary>
        public ConnHelper(string key, ConcurrentDictionary<string, ConcurrentQueue<byte[]>> data)
        {
            DataRecievedList = data;
            _key = key;
        }

        /// <summary>
        /// 关闭连接状态
        /// </summary>
        private bool IsClose = true;

        /// <summary>
        /// 获取连接数据
        /// </summary>
        /// <returns></returns>
        public ConnInfoModel GetConnInfo()
        {
            // A new model is built on each call, so later changes to the fields do not show in a
            // model already returned. For UDP, Name reports the remote _IP, not _locationIP.
            ConnInfoModel model = new ConnInfoModel();
            model.BudeRate = this._budeRate;
            model.DataBits = this._dataBits;
            model.IP = this._IP;
            model.PortName = this._portName;
            model.NetPort = this._netPort;
            model.ConnectType = _connType;
            model.Name = GetConnName();
            return model;
        }

        /// <summary>
        /// 获取连接名称
        /// </summary>
        /// <returns></returns>
        public string GetConnName()
        {
            string Name = "";
            // Serial links are named by port, TCP and UDP both by the remote _IP, and USB by a
            // fixed label. Any other type yields an empty string.
            switch (_connType)
            {
                case ConnType.SerialPort:
                    Name = _portName;
                    break;
                case ConnType.USB:
                    Name = "USB";
                    break;
                case ConnType.TCP:
                    Name = _IP;
                    break;
                case ConnType.UDP:
                    Name = _IP;
                    break;
                default:
                    break;
            }
            return Name;
        }


        /// <summary>
        /// 得到连接状态
        /// </summary>
        /// <returns></returns>
        public bool GetConnStatus()
        {
            return _IsConnect;
        }

        #region 连接

        #region 全部连接
        /// <summary>
        /// 打开连接
        /// </summary>
        /// <param name="connType"></param>
        /// <returns></returns>
        public bool OpenConn(ConnType connType)
        {
            // The type is stored before connecting so that CloseConn and DataSending later
            // dispatch to the same helper. _IsConnect is cleared first so that a failed or skipped
            // open reports false.
            _connType = connType;
            _IsConnect = false;
            switch (_connType)
            {
                case ConnType.SerialPort:
                    // Port name, baud rate and data bits must already be set in the fields,
                    // because the helper is built from them now.
                    _connSerialPort = new SerialPortHelper(_portName, _budeRate, _dataBits);
                    // Subscribing before Connect means that no frame assembled after the port
                    // opens goes unhandled.
                    _connSerialPort.DataRecieved_Event += DataRecievedAdd;
                    _IsConnect = _connSerialPort.Connect();
                    break;
                case ConnType.USB:
                    _connUsb = new UsbHelper();
                    _connUsb.UseDataRecieved_Event += DataRecievedAdd;
                    _IsConnect = _connUsb.USBConect();
                    break;
                case ConnType.UDP:
                    // UDP and TCP both need _IP; when it is null nothing is opened and false is
                    // returned.
                    if (_IP != null)
                    {
                        // The socket binds to the local address and port, where port 0 lets the
                        // system choose. The remote _IP and _netPort are used only to build
                        // _AnyIP, the destination of every send.
                        _connUDP = new UDPHelper(_locationIP, _locationPort);
                        _connUDP.Connect();
                        Thread.Sleep(50);
                        _connUDP.UDPDataRecieved_Event += DataRecievedAdd;
                        // UDP has no handshake, so the link counts as connected as soon as the
                        // receive loop starts, without any reply from the device.
                        _IsConnect = true;
                        _AnyIP = new IPEndPoint(IPAddress.Parse(_IP), _netPort);

                    }
                    break;
                case ConnType.TCP:
                    if (_IP != null)
                    {
                        // TcpHelper.Connect blocks for up to 3 s. The result is then read back
                        // from IsConnected rather than assumed.
                        _connTCP = new TcpHelper(_IP, _netPort);
                        _connTCP.Connect();
                        Thread.Sleep(50);
                        // The handler is attached only after the connect wait, so anything
                        // received before this point reaches no handler.
                        _connTCP.TCPDataRecieved_Event += DataRecievedAdd;
                        _IsConnect = _connTCP.IsConnected;
                    }
                    break;
                default:
                    break;
            }
            return _IsConnect;
        }
        /// <summary>
        /// 打开通道
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // Reopens a helper that already exists, using the stored _connType. For SerialPort and
            // TCP, OpenConn must have run first, since the helper fields are null until then. For
            // USB and UDP, _IsConnect is left as it was.
            switch (_connType)
            {
                case ConnType.SerialPort:
                    _IsConnect = _connSerialPort.Connect();
                    break;
                case ConnType.USB:
                    break;
                case ConnType.UDP:
                    break;
                case ConnType.TCP:
                    _connTCP.Connect();
                    _IsConnect = _connTCP.IsConnected;
                    break;
                default:
                    break;
            }
            return _IsConnect;
        }
        #endregion


        #region USB
        /// <summary>
        /// 开启USB通道
        /// </summary>
        /// <param name="connType"></param>
        /// <returns></returns>
        public bool OpenConnUSB(ConnType connType)
        {
            // A USB helper is always created, but the passed type is stored as given. Callers
            // should pass ConnType.USB so that CloseConn and DataSending reach this helper.
            _connType = connType;
            _IsConnect = false;

            _connUsb = new UsbHelper();
            _connUsb.UseDataRecieved_Event += DataRecievedAdd;
            _IsConnect = _connUsb.USBConect();
            return _IsConnect;
        }
        #endregion

        #region TCP
        /// <summary>
        /// 开启TCP通道
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="connType"></param>
        /// <returns></returns>
        public bool OpenConnTCP(string ip, ConnType connType)
        {
            // Stores ip in _IP so that GetConnName and GetConnInfo report it. A null ip keeps the
            // previous _IP and returns false. As with OpenConnUSB, the passed type should be
            // ConnType.TCP.
            _connType = connType;
            _IsConnect = false;
            if (ip != null)
            {
                _IP = ip;
                _connTCP = new TcpHelper(_IP, _netPort);
                _connTCP.Connect();
                Thread.Sleep(50);

                _connTCP.TCPDataRecieved_Event += DataRecievedAdd;
                _IsConnect = _connTCP.IsConnected;
            }
            return _IsConnect;
        }
        #endregion
        #endregion

        #region 关闭
        /// <summary>
        /// 关闭通道
        /// </summary>
        public void CloseConn()
        {
            // Only a link marked connected is closed, and _IsConnect is false afterwards, so a
            // second call does nothing. The helper object is kept, which lets Connect reopen
            // serial and TCP links.
            if (_IsConnect)
            {
                switch (_connType)
                {
                    case ConnType.SerialPort:
                        _connSerialPort.Close();
                        break;
                    case ConnType.USB:
                        _connUsb.CloseUSB();
                        break;
                    case ConnType.UDP:
                        _connUDP.Close();
                        break;
                    case ConnType.TCP:
                        _connTCP.Close();
                        break;
                    default:
                        break;
                }
                _IsConnect = false;
            }


        }
        #endregion

        #region 数据
        /// <summary>
        /// 创建队列
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public void FrameListAdd(string key)
        {
            // TryAdd keeps an existing queue, and any frames pending in it, when the key is
            // already present.
            DataRecievedList.TryAdd(key, new ConcurrentQueue<byte[]>());
        }
        /// <summary>
        /// 得到队列
        /// </summary>
        /// <returns></returns>
        public ConcurrentDictionary<string, ConcurrentQueue<byte[]>> GetDataRecievedList()
        {
            // Returns the shared dictionary itself, not a snapshot.
            return DataRecievedList;
        }

        /// <summary>
        /// 数据接收
        /// </summary>
        public void DataRecievedAdd(byte[] data)
        {
            // A frame that arrives after the key's queue was removed (ClearAll while the port still
            // receives) has nowhere to go and is dropped.
            if (DataRecievedList.TryGetValue(_key, out var queue))
                queue.Enqueue(data);
        }

        /// <summary>
        /// 数据发送
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool DataSending(DataFrame data)
        {
            // Serial, UDP and TCP sends each wait up to 3 s for incoming data and return false on
            // timeout. Serial sends only the Offset/Size slice of data.Data; the other transports
            // get the whole array.
            bool result = false;
            if (_IsConnect)
            {
                switch (_connType)
                {
                    case ConnType.SerialPort:
                        result = _connSerialPort.Send(data.Data, data.Offset, data.Size);
                        break;
                    case ConnType.USB:
                        result = _connUsb.DataSend(data.Data);
                        break;
                    case ConnType.UDP:
                        // Every UDP send goes to the _AnyIP endpoint that was fixed when the link
                        // was opened.
                        result = _connUDP.Send(data.Data, _AnyIP);
                        break;
                    case ConnType.TCP:
                        result = _connTCP.Send(data.Data);
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


        #endregion

        #region 单通道控制方法
        /// <summary>
        /// Changes only the flag and does not touch the transport. Setting it false stops
        /// SendThreads from sending on this link and makes CloseConn skip closing it.
        /// </summary>
        public void SetConnStatus(bool state)
        {
            _IsConnect = state;
        }


        #endregion


    }
}
