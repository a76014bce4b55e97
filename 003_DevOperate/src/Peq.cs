/*
 * Models one parametric EQ band whose frequency, gain, Q, type and bypass carry byte-order,
 * preset-key and link tags. ValueChanged pulls out-of-range values back to defaults. Clone gives
 * an independent copy. CompareAndLinkObj pushes changes seen on a linked band into this one.
 * GetTypeValue turns the stored Type byte into another numbering.
 */
using AppHelper.Attributes;
using Prism.Commands;
using DevOperate.Interfaces;
using System;

namespace DevOperate
{
    /// <summary>
    /// 调音管理器
    /// </summary>
    public class Peq : PeqModel ,ICloneable,IMid
    {

        #region 属性设置
        private float _fc;
        

        [PresetData("freq")]
        [ByteData(1)]
        [Link(Enum_LinkParam.Frequency)]
        public float Fc { get => _fc; set { SetValue(ref _fc, value); } }

        private float _gain;
        

        [Link(Enum_LinkParam.Gain)]
        [PresetData("gain")]
        [ByteData(2)]
        public float Gain { get => _gain; set { SetValue(ref _gain, value); } }

        private float _q;


        [Link(Enum_LinkParam.Q)]
        [ByteData(3)]
        [PresetData("q_value")]
        public float Q { get => _q; set { SetValue(ref _q, value); } }

        public byte _type;

        [ByteData(4)]
        [PresetData("type")]
        [Link(Enum_LinkParam.Type)]
        public byte Type { get => _type; set { SetValue(ref _type, value); } }

        private byte _bypass;
        
        
        [ByteData(5)]
        [Link(Enum_LinkParam.Bypass)]
        [PresetData("bps")]
        public byte Bypass { get => _bypass; set { SetValue(ref _bypass,value); } }

        [ByteData(6)]
        public byte Unused1 {get;set;}

        [ByteData(7)]
        public byte Unused2 { get; set; }
        #endregion

        private DelegateCommand<object> _valueChangedCommand;

        /// <summary>
        /// Each read builds a new command that wraps ValueChanged.
        /// </summary>
        public DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return new DelegateCommand<object>(ValueChanged);
            }
        }

        /// <summary>
        /// The argument is ignored and each field is checked on its own; for example Fc 25000
        /// becomes 1000, Q 0.05 becomes 1, and Gain -10 stays.
        /// </summary>
        private void ValueChanged(object value)
        {
            if (Fc < 20 || Fc > 20000)
                Fc = 1000;
            if (Gain < -30 || Gain > 20)
                Gain = 0;
            if(Q <0.1 || Q >10)
                Q = 1;
        }

        
        /// <summary>
        /// Only the five tuned values are copied, so Unused1 and Unused2 stay at zero in the copy.
        /// </summary>
        public object Clone()
        {
            return new Peq
            {
                Fc = this.Fc,
                Gain = this.Gain,
                Q = this.Q,
                Type = this.Type,
                Bypass = this.Bypass
            };
        }

        /// <summary>
        /// param must name a public property of Peq, or GetProperty returns null and the call
        /// throws. A field is copied from linkObj only where it differs from oldObj: with old Gain
        /// 0 and link Gain 3 this Gain becomes 3, while an Fc equal in both keeps this band's own
        /// value.
        /// </summary>
        public void CompareAndLinkObj(Peq oldObj, Peq linkObj, string param)
        {
            if (string.IsNullOrEmpty(linkObj.GetType().GetProperty(param).GetValue(linkObj).ToString()))
                return;

            var oldO = (Peq)oldObj;

            var linkO = (Peq)linkObj;

            var thisO = this;

            if (oldO.Fc != linkO.Fc)
                thisO.Fc = linkO.Fc;
            if (oldO.Gain != linkO.Gain)
                thisO.Gain = linkO.Gain;
            if (oldO.Q != linkO.Q)
                thisO.Q = linkO.Q;
            if (oldO.Type != linkO.Type)
                thisO.Type = linkO.Type;
            if (oldO.Bypass != linkO.Bypass)
                thisO.Bypass = linkO.Bypass;
        }

        /// <summary>
        /// Maps Type 0, 1, 2, 3, 4 to 5, 1, 0, 3, 2; any other byte gives 99.
        /// </summary>
        public int GetTypeValue()
        {
            int type = 0;
            switch (Type)
            {
                case 0:
                    type = 5;
                    break;
                case 1:
                    type = 1;
                    break;
                case 2:
                    type = 0;
                    break;
                case 3:
                    type = 3;
                    break;
                case 4:
                    type = 2;
                    break;
                default:
                    type = 99;
                    break;
            }
            return type;
        }


        public void Mid()
        {

        }
    }
}
