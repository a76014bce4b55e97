/*
 * Holds one EQLock block behind a property that raises a change notification on set. Clone
 * rebuilds the block member by member, and AudioData returns it through IAudioData.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using System;

namespace DevOperate
{
    public class ProEQLock : ProBase, ICloneable, IAudioData<EQLock>
    {
        private EQLock _eqLock = null;
        [ByteData((byte)3)]
        public EQLock EQLock
        {
            get { return _eqLock; }
            set { _eqLock = value; OnPropertyChanged(); }
        }

        public object Clone()
        {
            var member = new ProEQLock();
            // The new block goes through the setter, so the copy raises its own notification
            // before the fields are filled.
            member.EQLock = new EQLock();
            // Each of the eleven listed EQLock members is assigned from this.EQLock, which must be
            // non-null. Any member not listed keeps the value new EQLock() gave it.
            member.EQLock.Filter_Type = this.EQLock.Filter_Type;
            member.EQLock.Filter_Slope = this.EQLock.Filter_Slope;
            member.EQLock.Filter_Gain = this.EQLock.Filter_Gain;
            member.EQLock.Filter_Slope_Gain_Enable = this.EQLock.Filter_Slope_Gain_Enable;
            member.EQLock.Filter_Fc = this.EQLock.Filter_Fc;
            member.EQLock.Filter_Fre_Enable = this.EQLock.Filter_Fre_Enable;
            member.EQLock.Filter_Q = this.EQLock.Filter_Q;
            member.EQLock.Filter_Q_Enable = this.EQLock.Filter_Q_Enable;
            member.EQLock.Filter_Enable = this.EQLock.Filter_Enable;
            member.EQLock.Filter_Mute = this.EQLock.Filter_Mute;
            member.EQLock.Filter_Lock = this.EQLock.Filter_Lock;
            return member;
        }
        public EQLock AudioData()
        {
            return EQLock;
        }
    }
}
