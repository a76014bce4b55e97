/*
 * Bindable system configuration: one channel-config byte and three reserve bytes at positions 1 to
 * 4, plus input and output channel counts.
 */
using Prism.Mvvm;

using System;
using System.Diagnostics;

using AppHelper.Attributes;

namespace DevOperate
{
    public class ProSystemConfig:BindableBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int32 _inCount;

        [ByteData(1)]
        public byte ChannelConfig { get => _channelConfig; set => SetProperty(ref _channelConfig, value); }

        [ByteData(2)]
        public byte Reserve1 { get => _reserve1; set => SetProperty(ref _reserve1, value); }

        [ByteData(3)]
        public byte Reserve2 { get => _reserve2; set => SetProperty(ref _reserve2, value); }

        /// <summary>
        /// The property at position 4 is backed by _reserve3, and no property uses the name
        /// Reserve3.
        /// </summary>
        [ByteData(4)]
        public byte Reserve4 { get => _reserve3; set => SetProperty(ref _reserve3, value); }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Int32 _outCount;

        private byte _channelConfig;
        private byte _reserve1;
        private byte _reserve2;
        private byte _reserve3;

        /// <summary>
        /// InCount and OutCount carry no ByteData position, unlike the four byte properties.
        /// </summary>
        public int InCount
        {
            get => _inCount;
            set => SetProperty(ref _inCount, value);
        }

        public int OutCount
        {
            get => _outCount;
            set => SetProperty(ref _outCount, value);
        }

    }
}
