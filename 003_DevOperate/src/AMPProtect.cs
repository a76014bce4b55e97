/*
 * Holds an on/off byte and three more bytes at ByteData positions 1 to 4, and serves as the base
 * for AMPMatchStatus and AMPVirtual_VI, which override Clone.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class AMPProtect : BindableBase, ICloneable
    {
        private byte _OnOff;

        [ByteData(1)]
        public byte OnOff
        {
            get { return _OnOff; }
            set
            {
                _OnOff = value;
            }
        }
        [ByteData(2)]
        public byte Unused1 { get; set; }
        [ByteData(3)]
        public byte Unused2 { get; set; }
        [ByteData(4)]
        public byte Unused3 { get; set; }

        [field: NonSerialized]
        public event Action ChangeEvent;

        /// <summary>
        /// 改变事件执行
        /// </summary>
        public void ChangeInvoke()
        {
            // Setting OnOff does not raise ChangeEvent, so callers call ChangeInvoke themselves
            // after a change.
            if (ChangeEvent != null)
                ChangeEvent();
        }

        /// <summary>
        /// Virtual so that subclasses return their own type from Clone.
        /// </summary>
        public virtual object Clone()
        {
            AMPProtect o = this.MemberwiseClone() as AMPProtect;
            return o;
        }
    }

}
