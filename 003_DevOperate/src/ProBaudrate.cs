/*
 * Holds a single Baudrate value behind a plain property tagged ByteData(1), with no base class and
 * no other behavior.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProBaudrate
    {
        private Baudrate _baud;
        [ByteData(1)]
        public Baudrate Baudrate
        {
            get => _baud;
            set => _baud = value;
        }
    }
}
