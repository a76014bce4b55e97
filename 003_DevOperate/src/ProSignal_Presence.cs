/*
 * Wraps a Signal_Presence payload, exposed as Signal and tagged ByteData(3), for ProBase. Clone
 * deep-copies the payload, and AudioData returns the field after the inherited setData has worked
 * on it by ref.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProSignal_Presence : ProBase, ICloneable, IAudioData<Signal_Presence>
    {
        Signal_Presence _signal;
        [ByteData(3)]
        public Signal_Presence Signal
        {
            get => _signal;
            set => _signal = value;
        }

        public object Clone()
        {
            ProSignal_Presence pre = this.MemberwiseClone() as ProSignal_Presence;
            // Replaces the reference MemberwiseClone shared with a copy of its own; throws
            // NullReferenceException while the payload is null.
            pre.Signal = this._signal.Clone() as Signal_Presence;
            return pre;
        }

        public Signal_Presence AudioData()
        {
            var isError = this.setData(ref _signal);
            return _signal;
        }
    }
}
