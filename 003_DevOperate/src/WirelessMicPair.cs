/*
 * Bindable request for static pairing of wireless mics, holding an action byte and a reserved byte
 * array. Per the doc comments, Act uses 0 to enter and 1 to exit, the reverse of PairMode's
 * Pair_Mode.
 */
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    /// <summary>
    /// 无线话筒静态对码
    /// </summary>
    public class WirelessMicPair : BindableBase
    {
        private byte _act;
        /// <summary>
        /// 0：进入对码模式；1：退出对码模式
        /// </summary>
        [ByteData( 1 )]
        public byte Act
        {
            get => _act;
            set => SetProperty( ref _act , value );
        }


        private byte[] _unused;
        /// <summary>
        /// 保留1
        /// </summary>
        [ByteData( 2 )]
        public byte[] Unused
        {
            get => _unused;
            set => SetProperty( ref _unused , value );
        }

    }
}
