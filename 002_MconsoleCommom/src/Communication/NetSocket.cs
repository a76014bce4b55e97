/*
 * Plain holder for one socket and its connection settings; UdpSend.ConnectUDP fills it in, and
 * UdpSend's send loop reads TheSocket and RemoteEP from it.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Mconsole.Commom.Communication
{
    public class NetSocket
    {
        private Socket _theSocket;
        private string _remoteHost = "";
        private int _remotePort = 0;
        private string _sockErrorStr = "";
        private bool _connected = false;
        private bool _connecting = false;
        /// <summary>
        /// Defaults to SocketClient; UdpSend sets UDP_Client when it creates the socket and
        /// SocketClosed when it drops it from its list.
        /// </summary>
        private ConnectionType _conType = ConnectionType.SocketClient;
        /// <summary>
        /// Starts as a 128-byte array matching BufferLength; UdpSend's send loop sets Buffer to
        /// null and receives into its own 1024-byte array, so the two values need not agree.
        /// </summary>
        private byte[] _buffer = new byte[128];
        private int _bufferLength = 128;

        /// <summary>
        /// Public fields rather than properties so they can be passed by ref, as
        /// UdpSend.EndReceiveFromCallback does with RemoteEP.
        /// </summary>
        public EndPoint LocalEP;
        public EndPoint RemoteEP;

        public Socket TheSocket
        {
            get { return _theSocket; }
            set { _theSocket = value; }
        }

        public string RemoteHost
        {
            get { return _remoteHost; }
            set { _remoteHost = value; }
        }

        public int RemotePort
        {
            get { return _remotePort; }
            set { _remotePort = value; }
        }

        public string SockErrorStr
        {
            get { return _sockErrorStr; }
            set { _sockErrorStr = value; }
        }

        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        public bool Connecting
        {
            get { return _connecting; }
            set { _connecting = value; }
        }

        public ConnectionType ConType
        {
            get { return _conType; }
            set { _conType = value; }
        }

        public byte[] Buffer
        {
            get { return _buffer; }
            set { _buffer = value; }
        }

        public int BufferLength
        {
            get { return _bufferLength; }
            set { _bufferLength = value; }
        }

        public NetSocket()
        {
        }
    }
}
