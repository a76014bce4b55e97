/*
 * Plain holder of network parameters: MAC, IP, mask and gateway as byte arrays, plus a mode byte
 * and three factory bytes, tagged with ByteData ordinals 1 to 8. Unlike the neighbouring models it
 * does not derive from BindableBase. Setting a property raises no change notification, so a bound
 * view will not refresh.
 */
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    public class NetInfoModel
    {
        private byte[] mac;

        /// <summary>
        /// mac下标 7
        /// </summary>
        [ByteData( 1 )]
        public byte[] Mac
        {
            get { return mac; }
            set { mac = value; }
        }

        /// <summary>
        /// The doc comments place IP, mask and gateway four apart (8, 12, 16), matching four-byte
        /// arrays. The setters still accept any length or null.
        /// </summary>
        private byte[] _IP;

        /// <summary>
        /// IP下标 8
        /// </summary>
        [ByteData( 2 )]
        public byte[] IP
        {
            get { return _IP; }
            set { _IP = value; }
        }

        private byte[] _mask;

        /// <summary>
        /// mask下标 12
        /// </summary>
        [ByteData( 3 )]
        public byte[] Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        private byte[] _gateway;

        /// <summary>
        /// gateway下标 16
        /// </summary>
        [ByteData( 4 )]
        public byte[] Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }

        /// <summary>
        /// The doc comment places this at index 20, right after the gateway's four bytes. The three
        /// factory bytes that follow take 21 to 23.
        /// </summary>
        private byte _mode;

        /// <summary>
        /// DHCP下标 20
        /// </summary>
        [ByteData( 5 )]
        public byte Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        private byte _unused1;
        /// <summary>
        /// 工厂使用下标 21
        /// </summary>
        [ByteData( 6 )]
        public byte Unused1
        {
            get { return _unused1; }
            set { _unused1 = value; }
        }

        private byte _unused2;
        /// <summary>
        /// 工厂使用下标 22
        /// </summary>
        [ByteData( 7 )]
        public byte Unused2
        {
            get { return _unused2; }
            set { _unused2 = value; }
        }

        private byte _unused3;
        /// <summary>
        /// 工厂使用下标 23
        /// </summary>
        [ByteData( 8 )]
        public byte Unused3
        {
            get { return _unused3; }
            set { _unused3 = value; }
        }
    }
}
