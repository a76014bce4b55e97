using Prism.Mvvm;

using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// Bindable configuration version: a version byte and three reserve bytes at positions 1 to 4,
    /// each setter raising change notification through SetProperty.
    /// </summary>
    public class ProSystemConfigVersion : BindableBase
    {
        [ByteData(1)]
        public byte Version { get => _version; set => SetProperty(ref _version, value); }

        [ByteData(2)]
        public byte Reserve1 { get => _reserve1; set => SetProperty(ref _reserve1, value); }

        [ByteData(3)]
        public byte Reserve2 { get => _reserve2; set => SetProperty(ref _reserve2, value); }

        /// <summary>
        /// Position 4 is backed by _reserve3.
        /// </summary>
        [ByteData(4)]
        public byte Reserve4 { get => _reserve3; set => SetProperty(ref _reserve3, value); }

        private byte _version;
        private byte _reserve1;
        private byte _reserve2;
        private byte _reserve3;
    }
}
