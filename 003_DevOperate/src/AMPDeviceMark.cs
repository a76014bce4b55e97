/*
 * Wraps an action byte at ByteData position 1, followed by three more bytes, and notifies
 * listeners through ActionChanged whenever Action is assigned.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class AMPDeviceMark : BindableBase, ICloneable
    {

        private byte _action;

        [ByteData(1)]
        public byte Action
        {
            get { return _action; }
            set
            {
                _action = value;
                // Fires on every assignment, including one that writes the same value again.
                ActionChangedInvoke();
            }
        }

        [field: NonSerialized]
        public event Action<AMPDeviceMark> ActionChanged;

        /// <summary>
        /// 执行事件
        /// </summary>
        private void ActionChangedInvoke()
        {
            if (ActionChanged != null)
                ActionChanged(this);
        }
        [ByteData(2)]
        public byte Unused1 { get; set; }
        [ByteData(3)]
        public byte Unused2 { get; set; }
        [ByteData(4)]
        public byte Unused3 { get; set; }

        public object Clone()
        {
            // The copy keeps the event's subscriber list, since MemberwiseClone copies the
            // delegate field.
            AMPDeviceMark o = this.MemberwiseClone() as AMPDeviceMark;
            return o;
        }
    }

}
