/*
 * Wraps a DevBaudrate payload, exposed as the property Baudrate and tagged ByteData(3), for
 * ProBase. Clone deep-copies the payload, and AudioData returns the field after setData has worked
 * on it by ref.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProDevBaudrate : ProBase, ICloneable, IAudioData<DevBaudrate>
    {
        private DevBaudrate _baud;
        [ByteData(3)]
        public DevBaudrate Baudrate
        {
            get => _baud;
            set => _baud = value;
        }

        public object Clone()
        {
            ProDevBaudrate pre = this.MemberwiseClone() as ProDevBaudrate;
            // Gives the copy its own DevBaudrate instead of the shared reference; throws while the
            // field is null.
            pre.Baudrate = this._baud.Clone() as DevBaudrate;
            return pre;
        }

        public DevBaudrate AudioData()
        {
            var isError = this.setData(ref _baud);
            return _baud;
        }
    }
}
