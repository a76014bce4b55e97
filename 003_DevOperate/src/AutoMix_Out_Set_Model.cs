/*
 * Keeps the slope, output-gain and response-time limits of an output auto-mix channel, with a step
 * size for each, and reports edits by channel name. ValueChangedCommand routes every text-box
 * change, whatever its parameter, to AutoPropertyChangedInvoke, which raises
 * AutoPropertyChangedEvent with the base Name. None of the limit setters validate or notify, so a
 * subscriber has to read the current values after the event.
 */
using DevOperat;
using Prism.Commands;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DevOperate
{
    #region 输出自动混音通道模型类
    [ComVisibleAttribute(true)]
    public class AutoMix_Out_Set_Model : ProBaseModel
     {
        #region 自动混音属性范围等信息

        private int _maxSlope;

        public int MaxSlope
        {
            get { return _maxSlope; }
            set { _maxSlope = value; }
        }

        private int _maxOut_Gain;

        public int MaxOut_Gain
        {
            get { return _maxOut_Gain; }
            set { _maxOut_Gain = value; }
        }

        private int _minOut_Gain;

        public int MinOut_Gain
        {
            get { return _minOut_Gain; }
            set { _minOut_Gain = value; }
        }

        private int _minSlope;

        public int MinSlope
        {
            get { return _minSlope; }
            set { _minSlope = value; }
        }

        private int _minResponseTime;

        public int MinResponseTime
        {
            get { return _minResponseTime; }
            set { _minResponseTime = value; }
        }

        private int _maxResponseTime;

        public int MaxResponseTime
        {
            get { return _maxResponseTime; }
            set { _maxResponseTime = value; }
        }
        /// <summary>
        /// The step sizes are floats while the limits are integers, so a step such as 0.5 splits an
        /// integer range into fractional increments.
        /// </summary>
        private float _responseTimestep;

        public float ResponseTimeStep
        {
            get { return _responseTimestep; }
            set { _responseTimestep = value; }
        }

        private float _slopestep;

        public float SlopeStep
        {
            get { return _slopestep; }
            set { _slopestep = value; }
        }
        private float _out_Gainstep;

        public float Out_GainStep
        {
            get { return _out_Gainstep; }
            set { _out_Gainstep = value; }
        }

        #endregion

        #region 命令
        private DelegateCommand<object> _valueChangedCommand = null;
        /// <summary>
        /// 文本框属性改变通知
        /// </summary>
        public DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return _valueChangedCommand;
            }
        }

        private void ValueChanged(object value)
        {
            this.AutoPropertyChangedInvoke();
        }


        #endregion

        #region  通知

        /// <summary>
        /// Left out of binary serialization, so handler delegates are not saved with the model.
        /// </summary>
        [field: NonSerialized]
        public event Action<string> AutoPropertyChangedEvent;

        public void AutoPropertyChangedInvoke()
        {
            // The null-conditional call reads the delegate once and does nothing when no handler
            // is attached.
            AutoPropertyChangedEvent?.Invoke(this.Name);
        }

        #endregion
        #region 构造函数
        public AutoMix_Out_Set_Model()
        {
            // Created once here; the property getter only returns this instance.
            _valueChangedCommand = new DelegateCommand<object>(ValueChanged);
        }
        #endregion
    }
    #endregion
}
