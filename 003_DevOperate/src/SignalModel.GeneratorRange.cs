/*
 * Stores the frequency and gain limits and the gain step for a signal generator. Every property is
 * a plain stored float with no validation or change notification. Nothing keeps MinFreq below
 * MaxFreq or StepGain above zero, and bindings do not refresh if a value changes later.
 */
using DevOperat;

namespace DevOperate
{
    /// <summary>
    /// 信号发生器配置属性及值模型内保存相关数据
    /// </summary>
    public class SignalModel : ProBaseModel
    {
        /// <summary>
        /// 最小频率
        /// </summary>
        private float _minfreq;
        public float MinFreq
        {
            get { return _minfreq; }
            set { _minfreq = value; }
        }

        /// <summary>
        /// 最大频率
        /// </summary>
        private float _maxfreq;
        public float MaxFreq
        {
            get { return _maxfreq; }
            set { _maxfreq = value; }
        }

        /// <summary>
        /// 最小增益
        /// </summary>
        private float _mingain;
        public float MinGain
        {
            get { return _mingain; }
            set { _mingain = value; }
        }

        /// <summary>
        /// 最大增益
        /// </summary>
        private float _maxGain;
        public float MaxGain
        {
            get { return _maxGain; }
            set { _maxGain = value; }
        }

        /// <summary>
        /// 增益步进
        /// </summary>
        private float _stepGain;
        /// <summary>
        /// A step of 0 is stored as given, since this model does not check it.
        /// </summary>
        public float StepGain
        {
            get { return _stepGain; }
            set { _stepGain = value; }
        }
    }
}
