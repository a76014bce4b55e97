/*
 * Holds one auto-mix input's settings (auto and mute flags, a priority and a pre-gain) as
 * properties tagged ByteData 1 to 4, on top of AutoMix_In_Set_Model. Clone returns a copy, and
 * CompareAndLinkObj attaches a partner instance through the inherited LinkedObj.
 */
using AppHelper;
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    [Serializable]

    public class AutoMix_In_Set : AutoMix_In_Set_Model, ICloneable
    {
        private byte _auto;
        /// <summary>
        /// Auto
        /// </summary>
        [ByteData(1)]
        public byte Auto
        {
            get { return _auto; }
            set { _auto = value; }
        }
        private byte _mute;
        /// <summary>
        /// Mute
        /// </summary>
        [ByteData(2)]
        public byte Mute
        {
            get { return _mute; }
            set { _mute = value; }
        }
        private ushort _priority;
        /// <summary>
        /// Priority
        /// </summary>
        [ByteData(3)]
        public ushort Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        private float _pre_gain;
        /// <summary>
        /// pre_gain
        /// </summary>
        [ByteData(4)]
        public float Pre_Gain
        {
            get { return _pre_gain; }
            set { _pre_gain = value; }
        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so any reference-typed fields, inherited ones
        /// included, are shared with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        /// <summary>
        /// Only stores linkObj in LinkedObj.
        /// </summary>
        public void CompareAndLinkObj(AutoMix_In_Set oldObj, AutoMix_In_Set linkObj)
        {
            LinkedObj = linkObj;
        }
    }
}
