/*
 * Models an RMS dynamic range compressor whose threshold, ratio, hold, attack, release and knee
 * carry byte-order, preset and link tags. ValueChanged resets any value outside its range to a
 * fixed default. Clone copies the six settings into a new instance. CompareAndLinkObj copies over
 * only the settings that a linked compressor changed relative to an earlier snapshot.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using System;

namespace DevOperate
{
    /// <summary>
    /// DRC调音管理器
    /// </summary>
    public class RmsDrc : RmsDrcModel, ICloneable, IMid
    {

        #region RMS属性设置
        private float _thrd;
        [PresetData("thrd")]
        [Link( Enum_LinkParam.Thrd)]
        [ByteData(1)]
        public float Thrd { get => _thrd; set { SetValue(ref _thrd, value); } }

        private float _ratio;
        [ByteData(2)]
        [Link( Enum_LinkParam.Ratio)]
        [PresetData("ratio")]
        public float Ratio { get => _ratio; set { SetValue(ref _ratio, value); } }

        private uint _hold;
        [ByteData(3)]
        [Link(Enum_LinkParam.Hold)]
        [PresetData("hold")]
        public uint Hold { get => _hold; set { SetValue(ref _hold, value); } }

        private uint _attack;
        [Link(Enum_LinkParam.Attack)]
        [ByteData(4)]
        [PresetData("attack")]
        public uint Attack { get => _attack; set { SetValue(ref _attack, value); } }

        private uint _release;
        [Link( Enum_LinkParam.Release)]
        [PresetData("release")]
        [ByteData(5)]
        public uint Release { get => _release; set { SetValue(ref _release, value); } }

        private uint _knee;

        [ByteData(6)]
        [Link(Enum_LinkParam.Knee)]
        [PresetData("knee")]
        public uint Knee { get => _knee; set { SetValue(ref _knee, value); } }
        #endregion


        private Prism.Commands.DelegateCommand<object> _valueChangedCommand;

        /// <summary>
        /// Each read returns a fresh command wrapping ValueChanged.
        /// </summary>
        public Prism.Commands.DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return new Prism.Commands.DelegateCommand<object>(ValueChanged);
            }
        }

        /// <summary>
        /// The argument is unused. Hold, Attack, Release and Knee are unsigned, so their resets
        /// come from exceeding the upper bound; for example Attack 12000 becomes 1000, Ratio 0
        /// becomes 2, and Thrd -120 becomes -3.
        /// </summary>
        private void ValueChanged(object value)
        {
            if(Ratio<=0||Ratio>20)
                Ratio = 2;
            
            if (Hold < 0 || Hold > 10000)
                Hold = 0;
            
            if (Attack < 0 || Attack > 10000)
                Attack = 1000;
            
            if (Release < 0 || Release > 10000)
                Release = 5000;
            
            if (Thrd < -100 || Thrd > 10)
                Thrd = -3;

            if (Knee < 0 || Knee > 1000)
                Knee = 0;
        }

        /// <summary>
        /// All six settings are value types, so later edits to either object do not touch the
        /// other.
        /// </summary>
        public object Clone()
        {
            return new RmsDrc
            {
                Thrd = this.Thrd,
                Ratio = this.Ratio,
                Hold = this.Hold,
                Attack = this.Attack,
                Release = this.Release,
                Knee = this.Knee
            };
        }

        /// <summary>
        /// param must name a public property, otherwise GetProperty returns null and the call
        /// throws. Each setting is compared between oldObj and linkObj: with old Ratio 2 and link
        /// Ratio 4 this Ratio becomes 4, while a setting equal in both keeps this instance's value.
        /// </summary>
        public void CompareAndLinkObj(RmsDrc oldObj, RmsDrc linkObj, string param)
        {
            if (string.IsNullOrEmpty(linkObj.GetType().GetProperty(param).GetValue(linkObj).ToString()))
                return;

            var oldO = (RmsDrc)oldObj;
            
            var linkO = (RmsDrc)linkObj;

            var thisO = this;

            if(oldO.Thrd != linkO.Thrd)
                thisO.Thrd = linkO.Thrd;
            if(oldO.Ratio != linkO.Ratio)
                thisO.Ratio = linkO.Ratio;
            if(oldO.Attack != linkO.Attack)
                thisO.Attack = linkO.Attack;
            if(oldO.Release != linkO.Release)
                thisO.Release = linkO.Release;
            if(oldO.Hold != linkO.Hold)
                thisO.Hold = linkO.Hold;
            if(oldO.Knee != linkO.Knee)
                thisO.Knee = linkO.Knee;
        }

        public void Mid()
        {
            
        }
    }
}
