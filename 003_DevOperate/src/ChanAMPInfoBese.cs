/*
 * A base class that supplies gain range fields in dB and in volts, plus conversions between the
 * two, for derived channel models to use. All five range properties carry JsonIgnore, so
 * Newtonsoft.Json leaves them out of serialized output. Their setters raise no change
 * notification, even though the class derives from BindableBase.
 */
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DevOperate
{
    /// <summary>
    /// dB最大最小转算，供基类集成使用
    /// </summary>
    public class ChanAMPInfoBese : BindableBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChanAMPInfoBese()
        {
        }

        private float _AMPGainStep;
        /// <summary>
        /// 放大（衰减）器步进
        /// </summary>
        [JsonIgnore]
        public float AMPGainStep
        {
            get { return _AMPGainStep; }
            set { _AMPGainStep = value; }
        }

        private float _AMPGainMax;
        /// <summary>
        /// 放大（衰减）器开始（最大值dB）
        /// </summary>
        [JsonIgnore]
        public float AMPGainMax
        {
            get { return _AMPGainMax; }
            set { _AMPGainMax = value; }
        }

        private float _AMPGainMin;
        /// <summary>
        /// 放大（衰减）器结束（最小值dB）
        /// </summary>
        [JsonIgnore]
        public float AMPGainMin
        {
            get { return _AMPGainMin; }
            set { _AMPGainMin = value; }
        }

        private float _AMPGainVMax;
        /// <summary>
        /// 放大（衰减）器开始（最大值V）
        /// </summary>
        [JsonIgnore]
        public float AMPGainVMax
        {
            get { return _AMPGainVMax; }
            set { _AMPGainVMax = value; }
        }

        private float _AMPGainVMin;
        /// <summary>
        /// 放大（衰减）器结束（最小值V）
        /// </summary>
        [JsonIgnore]
        public float AMPGainVMin
        {
            get { return _AMPGainVMin; }
            set { _AMPGainVMin = value; }
        }

        /// <summary>
        /// dB转V方法
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected float dBToV(float value)
        {
            // Scales the ratio 10^(dB/20) by 2.82, so 0 dB gives 2.82 V and 6 dB gives about 1.995
            // × 2.82 ≈ 5.63 V.
            return (float)Math.Pow(10, value / 20) * 2.82f;
        }
        /// <summary>
        /// V转dB方法
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected float VTodB(float value)
        {
            // Inverse of dBToV: 2.82 V gives 0 dB and 5.63 V gives about 6 dB. An input of 0 gives
            // negative infinity, and a negative input gives NaN.
            return (float)(20 * Math.Log10(value / 2.82));
        }
    }
}
