/*
 * Bindable model of the wireless module's network and version parameters. It has the same ten
 * ByteData ordinals and member order as the web module model: MAC, IP, mask, gateway, a mode byte,
 * a reserved byte, firmware and hardware version arrays, and two more reserved bytes. Changes
 * raise PropertyChanged through Prism's SetProperty, with array members compared by reference
 * rather than by content.
 */
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    /// 无线主机参数
    /// </summary>
    public class WirelessHostInfo : BindableBase
    {
        /// <summary>
        /// The doc comment specifies six bytes here and four each for IP, mask and gateway. No
        /// setter checks the length, so a short, long or null array is stored as given.
        /// </summary>
        private byte[] _mac;
        /// <summary>
        /// 无线模块MAC地址(六个字节)
        /// </summary>
        [ByteData( 1 )]
        public byte[] Mac
        {
            get => _mac;
            set => SetProperty( ref _mac , value );
        }


        private byte[] _ip;
        /// <summary>
        /// 无线模块IP地址 (四个字节)
        /// </summary>
        [ByteData( 2 )]
        public byte[] Ip
        {
            get => _ip;
            set => SetProperty( ref _ip , value );
        }


        private byte[] _mask;
        /// <summary>
        /// 无线模块子网掩码 (四个字节)
        /// </summary>
        [ByteData( 3 )]
        public byte[] Mask
        {
            get => _mask;
            set => SetProperty( ref _mask , value );
        }


        private byte[] _gw;
        /// <summary>
        /// 无线模块网关 (四个字节)
        /// </summary>
        [ByteData( 4 )]
        public byte[] Gw
        {
            get => _gw;
            set => SetProperty( ref _gw , value );
        }


        /// <summary>
        /// Unlike WebDhcp, the doc comment gives no meaning for the values of this mode byte.
        /// </summary>
        private byte _dhcp_mode;
        /// <summary>
        /// 无线模块模式 (1个字节)
        /// </summary>
        [ByteData( 5 )]
        public byte DhcpMode
        {
            get => _dhcp_mode;
            set => SetProperty( ref _dhcp_mode , value );
        }


        private byte _reserved;
        /// <summary>
        /// 保留1
        /// </summary>
        [ByteData( 6 )]
        public byte Reserved
        {
            get => _reserved;
            set => SetProperty( ref _reserved , value );
        }


        /// <summary>
        /// Only assigning a new array instance raises PropertyChanged; changing bytes inside the
        /// current array does not.
        /// </summary>
        private byte[] _fw_ver;
        /// <summary>
        /// 模块固件版本数据
        /// </summary>
        [ByteData( 7 )]
        public byte[] FwVer
        {
            get => _fw_ver;
            set => SetProperty( ref _fw_ver , value );
        }


        private byte[] _hw_ver;
        /// <summary>
        /// 模块硬件版本数据
        /// </summary>
        [ByteData( 8 )]
        public byte[] HwVer
        {
            get => _hw_ver;
            set => SetProperty( ref _hw_ver , value );
        }


        private byte _reserved2;
        /// <summary>
        /// 保留2
        /// </summary>
        [ByteData( 9 )]
        public byte Reserved2
        {
            get => _reserved2;
            set => SetProperty( ref _reserved2 , value );
        }


        private byte _reserved3;
        /// <summary>
        /// 保留3
        /// </summary>
        [ByteData( 10 )]
        public byte Reserved3
        {
            get => _reserved3;
            set => SetProperty( ref _reserved3 , value );
        }


    }
}
