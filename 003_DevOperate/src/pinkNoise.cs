/*
 * Models a pink noise source with a gain and an on/off byte plus three spare bytes. ValueChanged
 * forces gain back to 0 when it leaves -126..10, and Clone copies only gain and on/off.
 */
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// 粉红噪声
    /// </summary>
    public class PinkNoise : SignalModel, ICloneable
    {
        private float _gain;
        [PresetData("gain")]
        [ByteData(1)]
        public float Gain { get => _gain; set => SetValue(ref _gain, value); }

        private byte _onOff;
        [ByteData(2)]
        public byte OnOff { get => _onOff; set => SetValue(ref _onOff, value); }

        [ByteData(3)]
        public byte TempA { get; set; }

        [ByteData(3)]
        public byte TempB { get; set; }

        [ByteData(3)]
        public byte TempC { get; set; }

        private Prism.Commands.DelegateCommand<object> _valueChangedCommand;

        /// <summary>
        /// Each access creates a new command bound to ValueChanged.
        /// </summary>
        public Prism.Commands.DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return new Prism.Commands.DelegateCommand<object>(ValueChanged);
            }
        }

        /// <summary>
        /// For example, Gain 12 resets to 0, while Gain -126 is kept because the bounds are
        /// inclusive.
        /// </summary>
        private void ValueChanged(object value)
        {
            if(Gain < -126 || Gain > 10)
                Gain = 0;
        }

        public object Clone()
        {
            return new PinkNoise
            {
                Gain = this.Gain,
                OnOff = this.OnOff
            };
        }
    }
}
