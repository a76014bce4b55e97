/*
 * Holds one gain channel's level, mute and phase settings and offers commands that log value
 * changes or forward text edits. Mid passes each setting through Filter<T>.Mid_Value, using a
 * private field per setting as state kept between calls, then writes the results back to the
 * properties. CompareAndLinkObj looks up the given parameter name in params_dic and logs the
 * current values when the name maps to one of the three linked settings.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Commands;
using System;

namespace DevOperate
{
    public class Gain : GainModel, ICloneable, IMid
    {
        /// <summary>
        /// These are not backing fields for the auto-properties below; they only carry Mid's filter
        /// state from one call to the next.
        /// </summary>
        private float _value;
        private byte _mute;
        private byte _phase;

        [PresetData("gain"), ByteData(1), Link(Enum_LinkParam.Gain)]
        public float Value { get; set; }

        [PresetData("mute"), ByteData(2), Link(Enum_LinkParam.Mute)]
        public byte Mute { get; set; }

        [PresetData("phase"), ByteData(3), Link(Enum_LinkParam.Phase)]
        public byte Phase { get; set; }

        [ByteData(4)]
        public byte Unused1 { get; set; }

        [ByteData(5)]
        public byte Unused2 { get; set; }

        private DelegateCommand<object> _valueChangedCommand;
        /// <summary>
        /// The command is created on first access and reused afterwards; its handler ignores the
        /// parameter.
        /// </summary>
        public DelegateCommand<object> ValueChangedCommand => _valueChangedCommand ?? (_valueChangedCommand = new DelegateCommand<object>(ValueChanged));
        private void ValueChanged(object value)
        {
            Logger.Info("由信号输出发出条件改变，控件：Gain" + "  增益：" + Value + ", 静音：" + this.Mute + ", 相位：" + this.Phase);
        }

        private DelegateCommand<object> _textChangedCommand;
        public DelegateCommand<object> TextChangedCommand => _textChangedCommand ?? (_textChangedCommand = new DelegateCommand<object>(TextChangedEventInvoke));
        public event Action<string> TextChangedEvent;
        /// <summary>
        /// A null parameter is passed on as null; any non-string parameter throws
        /// InvalidCastException at the cast.
        /// </summary>
        private void TextChangedEventInvoke(object value)
        {
            TextChangedEvent?.Invoke((string)value);
        }

        #region 克隆
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region 请求实时数据
        public void CompareAndLinkObj(Gain oldObj, Gain linkObj, string param)
        {
            // A name missing from params_dic, or mapped to any other link parameter, does nothing.
            if (params_dic.TryGetValue(param, out object value))
            {
                switch ((Enum_LinkParam)value)
                {
                    case Enum_LinkParam.Gain:
                    case Enum_LinkParam.Mute:
                    case Enum_LinkParam.Phase:
                        LD.Info("框——系统组—— 输出信号——增益  " + Value + "——静音  " + Mute + "——相位  " + Phase);
                        break;
                }
            }
        }
        #endregion

        public void Mid()
        {
            Filter<float>.Mid_Value(ref _value, Value);
            Filter<byte>.Mid_Value(ref _mute, Mute);
            Filter<byte>.Mid_Value(ref _phase, Phase);
            Value = _value;
            Mute = _mute;
            Phase = _phase;
        }
    }
}
