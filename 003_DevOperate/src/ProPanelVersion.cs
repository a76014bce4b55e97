/*
 * Holds a panel version as Major, Minor and Debug at byte positions 1 to 3, and shows it as a
 * dotted string that can also be parsed back.
 */
using AppHelper.Attributes;

using Prism.Mvvm;

using System;
using System.Diagnostics;

namespace DevOperate
{
    public class ProPanelVersion:BindableBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _major;
        [ByteData(1)]
        public byte Major { get => _major; set => SetProperty(ref _major, value); }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _minor;
        [ByteData(2)]
        public byte Minor { get => _minor; set => SetProperty(ref _minor, value); }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort _debug;
        [ByteData(3)]
        public ushort Debug { get => _debug; set => SetProperty(ref _debug, value); }
        public string Version
        {
            get => $"{Major}.{Minor}.{Debug}";
            set
            {
                // Empty entries are dropped, so "2..10.300" still gives three parts: 2, 10, 300.
                var format = value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (format.Length == 3)
                {
                    // Values are set one by one, so a failing parse leaves earlier parts already
                    // changed; for example "300.1.1" throws OverflowException on Major.
                    Major = byte.Parse(format[0]);
                    Minor = byte.Parse(format[1]);
                    Debug = ushort.Parse(format[2]);
                }
                else
                {
                    // Any part count other than three, such as "1.2", resets the version to 0.0.0.
                    Major = 0;
                    Minor = 0;
                    Debug = 0;
                }
            }
        }
    }
}
