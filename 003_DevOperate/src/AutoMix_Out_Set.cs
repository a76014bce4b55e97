/*
 * Holds one auto-mix output's slope, output gain and response time as properties tagged ByteData 1
 * to 3, on top of AutoMix_Out_Set_Model, with the same shallow Clone and linking step used by the
 * input settings.
 */
using AppHelper;
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    [Serializable]
    public class AutoMix_Out_Set : AutoMix_Out_Set_Model, ICloneable
    {
        private float _slope;
        /// <summary>
        /// Slope
        /// </summary>
        [ByteData(1)]
        public float Slope
        {
            get { return _slope; }
            set { _slope = value; }
        }
        private float _out_Gain;
        /// <summary>
        /// Out_Gain
        /// </summary>
        [ByteData(2)]
        public float Out_Gain
        {
            get { return _out_Gain; }
            set { _out_Gain = value; }
        }
        private uint _responseTime;
        /// <summary>
        /// ResponseTime
        /// </summary>
        [ByteData(3)]
        public uint ResponseTime
        {
            get { return _responseTime; }
            set { _responseTime = value; }
        }
        /// <summary>
        /// Shallow copy: any reference-typed fields, inherited ones included, stay shared.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        /// <summary>
        /// Only assigns linkObj to LinkedObj.
        /// </summary>
        public void CompareAndLinkObj(AutoMix_Out_Set oldObj, AutoMix_Out_Set linkObj)
        {
            LinkedObj = linkObj;
        }
    }
}
