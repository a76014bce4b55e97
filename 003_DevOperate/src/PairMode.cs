using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    /// 对码模式
    /// </summary>
    public class PairMode : BindableBase
    {
        /// <summary>
        /// Pairing works only for the device type named here, and only if that device is configured
        /// for the chosen mode.
        /// </summary>
        private byte _dev_type;
        /// <summary>
        /// 设备类型 0：主机 1：射频单元 2：无线话筒    指定设备才能对码（设备要满足配置该模式）
        /// </summary>
        [ByteData( 1 )]
        public byte Dev_Type
        {
            get => _dev_type;
            set => SetProperty( ref _dev_type , value );
        }


        /// <summary>
        /// Here 0 exits pairing and 1 enters it, while WirelessMicPair.Act uses the opposite
        /// values.
        /// </summary>
        private byte _pair_mode;
        /// <summary>
        /// 对码模式 0：退出对码模式 1：进入对码模式 2：进入静态对码模式
        /// </summary>
        [ByteData( 2 )]
        public byte Pair_Mode
        {
            get => _pair_mode;
            set => SetProperty( ref _pair_mode , value );
        }


        /// <summary>
        /// No default is given, so the array starts null.
        /// </summary>
        private byte[] _unused;
        /// <summary>
        /// 保留1
        /// </summary>
        [ByteData( 3 )]
        public byte[] Unused
        {
            get => _unused;
            set => SetProperty( ref _unused , value );
        }

    }
}
