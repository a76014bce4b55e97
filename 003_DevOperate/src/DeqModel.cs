/*
 * Holds the frequency, gain and Q limits used by one Deq entry, identified by a name and an index,
 * together with a selection flag and two change events. The range values are plain stored
 * properties with no validation or notification. The Q limits are dictionaries keyed by string
 * that stay null until assigned, since the constructor sets nothing. Callers report the entry by
 * index through DeqChangedInvoke or by name through DeqValueChangedInvoke, and only IsSelected
 * notifies bindings directly.
 */
using DevOperat;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DevOperate
{
    /// <summary>
    /// Deq算法用到的相关属性值
    /// </summary>
    [ComVisibleAttribute(true)]
    public class DeqModel : ProBaseModel
    {
        /// <summary>
        /// 名字
        /// </summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 序号
        /// </summary>
        private int _xh;
        public int xh
        {
            get { return _xh; }
            set { _xh = value; }
        }

        /// <summary>
        /// 最小频率
        /// </summary>
        private double _minfc;
        public double MinFc
        {
            get { return _minfc; }
            set { _minfc = value; }
        }

        /// <summary>
        /// 最大频率
        /// </summary>
        private double _maxfc;
        public double MaxFc
        {
            get { return _maxfc; }
            set { _maxfc = value; }
        }
        /// <summary>
        /// 最小增益
        /// </summary>
        private double _minMaxGain;
        public double MinMaxGain
        {
            get { return _minMaxGain; }
            set { _minMaxGain = value; }
        }
        /// <summary>
        /// 最大增益
        /// </summary>
        private double _maxMaxGain;
        public double MaxMaxGain
        {
            get { return _maxMaxGain; }
            set { _maxMaxGain = value; }
        }

        /// <summary>
        /// 最小Q值
        /// </summary>
        private Dictionary<string, double> _minq;
        /// <summary>
        /// Null until a caller assigns it, so reading an entry before then throws, and a missing
        /// key throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, double> MinQ
        {
            get { return _minq; }
            set { _minq = value; }
        }
        /// <summary>
        /// 最大Q值
        /// </summary>
        private Dictionary<string, double> _maxQ;
        public Dictionary<string, double> MaxQ
        {
            get { return _maxQ; }
            set { _maxQ = value; }
        }
        /// <summary>
        /// Q值步进
        /// </summary>
        private double _qstep;
        public double QStep
        {
            get { return _qstep; }
            set { _qstep = value; }
        }

        #region 通知

        /// <summary>
        /// Not kept with the object in binary serialization, so attached handlers are not saved.
        /// </summary>
        [field: NonSerialized]
        public event Action<int> DeqChangedEvent;

        public void DeqChangedInvoke()
        {
            if (DeqChangedEvent != null)
            {
                // Passes the current xh, so the index must be set before the event is raised.
                DeqChangedEvent(this.xh);
            }
        }

        [field: NonSerialized]
        public event Action<string> DeqValueChangedEvent;

        public void DeqValueChangedInvoke()
        {
            if(DeqValueChangedEvent !=null)
            {
                // Passes Name, which is null if it was never assigned.
                DeqValueChangedEvent(this.Name);
            }
        }
        #endregion
        
        private bool _isselected;
        public bool IsSelected
        {
            get { return _isselected; }
            // Notifies on every assignment, even when the value is unchanged.
            set { _isselected = value; NotifyPropertyChanged(); }
        }
        
        /// <summary>
        /// 构造函数，初始化进行对象引用
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeqModel()
        {
        }
    }
}
