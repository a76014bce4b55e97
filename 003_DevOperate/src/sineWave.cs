/*
 * Models a sine wave generator with frequency, gain and an on/off byte, plus three spare bytes.
 * ValueChanged pulls frequency and gain back to defaults when they are out of range. Clone copies
 * the three settings into a new generator and leaves the spare bytes at zero.
 */
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// 正弦波生成
    /// </summary>
    public class SineWave : SignalModel, ICloneable
    {
        private float _freq;
        [ByteData(1)]
        [PresetData("freq")]
        public float Freq { get => _freq; set => SetValue(ref _freq, value); }

        private float _gain;
        [PresetData("gain")]
        [ByteData(2)]
        public float Gain { get => _gain; set => SetValue(ref _gain, value); }

        private byte _onOff;
        [ByteData(3)]
        public byte OnOff { get => _onOff; set => SetValue(ref _onOff, value); }

        [ByteData(4)]
        public byte TempA { get; set; }

        [ByteData(4)]
        public byte TempB { get; set; }

        [ByteData(4)]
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
        /// The checks are independent: Freq 15 becomes 1000 while Gain 5 stays, and Freq 20000
        /// passes.
        /// </summary>
        private void ValueChanged(object value)
        {
            if (Freq < 20 || Freq > 20000)
                Freq = 1000;
            if(Gain < -126 || Gain > 10)
                Gain = 0;
        }


        public object Clone()
        {
            return new SineWave
            {
                Freq = this.Freq,
                Gain = this.Gain,
                OnOff = this.OnOff
            };
        }
    }
}
