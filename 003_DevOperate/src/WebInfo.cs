/*
 * Bindable model of the web module's network settings and version data. It holds address, mask,
 * gateway and MAC as byte arrays, the IP mode byte, firmware and hardware version arrays, and
 * three reserved bytes, tagged with ByteData ordinals 1 to 10. Array properties go through
 * SetProperty, whose equality test for arrays is by reference. Writing into an existing array
 * raises no PropertyChanged, while assigning a new array with identical contents does.
 */
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    /// 获取及设置web网络参数
    /// </summary>
    public class WebInfo : BindableBase
    {
        /// <summary>
        /// The setter stores the caller's array itself, not a copy. Later edits the caller makes to
        /// that array show up here without any notification.
        /// </summary>
        private byte[] _web_ip;
        /// <summary>
        /// Web模块IP地址 (注意：byte数组对象）
        /// </summary>
        [ByteData( 1 )]
        public byte[] WebIp
        {
            get => _web_ip;
            set => SetProperty( ref _web_ip , value );
        }


        private byte[] _web_mask;
        /// <summary>
        /// web模块子网掩码
        /// </summary>
        [ByteData( 2 )]
        public byte[] WebMask
        {
            get => _web_mask;
            set => SetProperty( ref _web_mask , value );
        }


        private byte[] _web_gw;
        /// <summary>
        /// Web模块网关
        /// </summary>
        [ByteData( 3 )]
        public byte[] WebGw
        {
            get => _web_gw;
            set => SetProperty( ref _web_gw , value );
        }


        private byte[] _web_mac;
        /// <summary>
        /// Web模块MAC地址
        /// </summary>
        [ByteData( 4 )]
        public byte[] WebMac
        {
            get => _web_mac;
            set => SetProperty( ref _web_mac , value );
        }


        /// <summary>
        /// Only 0 and 1 have a meaning in the doc comment. The setter accepts any byte.
        /// </summary>
        private byte _web_dhcp;
        /// <summary>
        /// Web模块IP模式  0：静态IP  1：DHCP
        /// </summary>
        [ByteData( 5 )]
        public byte WebDhcp
        {
            get => _web_dhcp;
            set => SetProperty( ref _web_dhcp , value );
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
        /// No length is fixed here; the array keeps whatever length was assigned.
        /// </summary>
        private byte[] _web_fw_ver;
        /// <summary>
        /// Web模块固件版本数据
        /// </summary>
        [ByteData( 7 )]
        public byte[] WebFwVer
        {
            get => _web_fw_ver;
            set => SetProperty( ref _web_fw_ver , value );
        }


        private byte[] _web_hw_ver;
        /// <summary>
        /// Web模块硬件数据
        /// </summary>
        [ByteData( 8 )]
        public byte[] WebHwVer
        {
            get => _web_hw_ver;
            set => SetProperty( ref _web_hw_ver , value );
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
