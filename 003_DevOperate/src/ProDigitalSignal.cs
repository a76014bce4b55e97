/*
 * Wraps a DigitalSignal payload, tagged ByteData(3), for ProBase. Clone deep-copies the payload,
 * and AudioData returns the field after the inherited setData has worked on it by ref.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProDigitalSignal : ProBase, ICloneable, IAudioData<DigitalSignal>
    {
        DigitalSignal _bp;
        [ByteData(3)]
        public DigitalSignal DigitalSignal
        {
            get => _bp;
            set => _bp = value;
        }

        public object Clone()
        {
            ProDigitalSignal pre = this.MemberwiseClone() as ProDigitalSignal;
            // Gives the copy its own DigitalSignal rather than the shared reference; throws while
            // the field is null.
            pre.DigitalSignal = this._bp.Clone() as DigitalSignal;
            return pre;
        }

        public DigitalSignal AudioData()
        {
            var isError = this.setData(ref _bp);
            return _bp;
        }
    }
}
