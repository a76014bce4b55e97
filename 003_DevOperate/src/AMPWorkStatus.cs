/*
 * Holds a work status byte at ByteData position 1 and three further bytes at positions 2 to 4.
 * Status has a backing field, but its setter raises no property change notification from
 * BindableBase.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class AMPWorkStatus : BindableBase, ICloneable
    {
        private byte _status;

        [ByteData(1)]
        public byte Status
        {
            get { return _status; }
            set
            {
                _status = value;
            }
        }
        [ByteData(2)]
        public byte Unused1 { get; set; }
        [ByteData(3)]
        public byte Unused2 { get; set; }
        [ByteData(4)]
        public byte Unused3 { get; set; }
        public object Clone()
        {
            AMPWorkStatus o = this.MemberwiseClone() as AMPWorkStatus;
            return o;
        }
    }

}
