/*
 * Holds a filter stage's frequency, type code and bypass flag, with a command that logs changes.
 * Mid runs each setting through Filter<T>.Mid_Value against a private field kept between calls and
 * copies the results back to the properties. CompareAndLinkObj logs the current values when
 * params_dic maps the given name to Frequency, Type or Bypass. GetTypeValue turns the type code
 * into a number.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Commands;
using System;

namespace DevOperate
{
    public class Hlpf : HlpfModel, ICloneable, IMid
    {
        private float _fc;
        private byte _type;
        private byte _bypass;

        [ByteData(1), Link(Enum_LinkParam.Frequency), PresetData("freq")]
        public float Fc { get; set; }

        [Link(Enum_LinkParam.Type), ByteData(2), PresetData("type")]
        public byte Type { get; set; }

        [ByteData(3), Link(Enum_LinkParam.Bypass), PresetData("bps")]
        public byte Bypass { get; set; }

        [ByteData(4)]
        public byte Unused1 { get; set; }

        [ByteData(5)]
        public byte Unused2 { get; set; }

        private DelegateCommand<object> _valueChangedCommand;
        public DelegateCommand<object> ValueChangedCommand => _valueChangedCommand ?? (_valueChangedCommand = new DelegateCommand<object>(ValueChanged));
        private void ValueChanged(object value)
        {
            Logger.Info("由信号输出发出条件改变，控件：Hlpf  频率：" + Fc + ", 类型：" + this.Type + ", 旁路：" + this.Bypass);
        }

        #region 克隆
        public object Clone()
        {
            var obj = this.MemberwiseClone();

            return obj;
        }
        #endregion

        #region 请求实时数据
        public void CompareAndLinkObj(Hlpf oldObj, Hlpf linkObj, string param)
        {
            // A name missing from params_dic, or mapped to any other link parameter, does nothing.
            if (params_dic.TryGetValue(param, out object value))
            {
                switch ((Enum_LinkParam)value)
                {
                    case Enum_LinkParam.Frequency:
                    case Enum_LinkParam.Type:
                    case Enum_LinkParam.Bypass:
                        LD.Info("框——信号输出——高通器——" +
                            "频率：" + Fc +
                            "类型：" + Type +
                            "旁路：" + Bypass);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Type 0 gives 6, 1 gives 12, 2 gives 18, and every other code from 3 to 255 gives 24.
        /// </summary>
        public int GetTypeValue()
        {
            switch (Type)
            {
                case 0: return 6;
                case 1: return 12;
                case 2: return 18;
                default: return 24;
            }
        }
        public void Mid()
        {
            // Each private field holds the filter's state; the property's current value is fed in,
            // and the property is then replaced by the updated field.
            Filter<float>.Mid_Value(ref _fc, Fc);
            Filter<byte>.Mid_Value(ref _type, Type);
            Filter<byte>.Mid_Value(ref _bypass, Bypass);
            Fc = _fc;
            Type = _type;
            Bypass = _bypass;
        }
    }
}
