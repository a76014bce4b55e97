/*
 * Caches one filter's parameters for binding: name, bypass, type code, frequency, Q, magnitude and
 * phase. It also stores minimum and maximum values for gain, Q and frequency, the list of type
 * choices, and whether the filter is an EQ or a high/low-pass filter. Each bindable setter stores
 * its value and raises a property change, but none of them checks the value against the min and
 * max properties, which are simply stored alongside. A separate ChangedEvent, fired only by
 * ChangedInvoke, tells listeners that the filter named by Name has changed.
 */
using System;

namespace Mconsole.Modules.Models.FIR
{
    /// <summary>
    /// 滤波器参数缓存
    /// </summary>
    public class FIR_EQModel : Prism.Mvvm.BindableBase
    {
        #region 属性
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }
        private bool _bypass;
        public bool Bypass
        {
            get { return _bypass; }
            set
            {
                _bypass = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The filter type is stored as a raw byte code, and the setter accepts any byte.
        /// </summary>
        private byte _EQtype;
        public byte EQtype
        {
            get { return _EQtype; }
            set
            {
                _EQtype = value; RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Frequency is a whole number of hertz, while MinFrequency and MaxFrequency are floats, so
        /// comparing them converts this uint to float.
        /// </summary>
        private uint _frequency;
        /// <summary>
        /// Hz为单位
        /// </summary>
        public uint Frequency
        {
            get { return _frequency; }
            set
            {
                _frequency = value;
                RaisePropertyChanged();
            }
        }
        
        private float _q;
        public float Q
        {
            get { return _q; }
            set { _q = value;RaisePropertyChanged(); }
        }
        private float _mag;
        public float Mag
        {
            get { return _mag; }
            set  { _mag = value;RaisePropertyChanged(); }
        }
        private float _phase;
        public float Phase
        {
            get { return _phase; }
            set { _phase = value; RaisePropertyChanged(); }
        }
        private float _gainMin;
        public float GainMin
        {
            get { return _gainMin; }
            set
            {
                _gainMin = value;
                RaisePropertyChanged();
            }
        }

        private float _gainMax;
        public float GainMax
        {
            get { return _gainMax; }
            set
            {
                _gainMax = value;
                RaisePropertyChanged();
            }
        }

        private float _qMin;
        public float QMin
        {
            get { return _qMin; }
            set
            {
                _qMin = value;
                RaisePropertyChanged();
            }
        }

        private float _qMax;
        public float QMax
        {
            get { return _qMax; }
            set
            {
                _qMax = value;
                RaisePropertyChanged();
            }
        }

        private float _minFrequency;
        public float MinFrequency
        {
            get { return _minFrequency; }
            set
            {
                _minFrequency = value;
                RaisePropertyChanged();
            }
        }
        private float _maxFrequency;
        public float MaxFrequency
        {
            get { return _maxFrequency; }
            set
            {
                _maxFrequency = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region 事件 更新通知
        /// <summary>
        /// Setting properties does not raise this event; it fires only through ChangedInvoke.
        /// </summary>
        public event Action<string> ChangedEvent;
        public void ChangedInvoke()
        {
            // This passes the current Name, which is null if it was never set; when there are no
            // subscribers, the null-conditional call does nothing.
            ChangedEvent?.Invoke(Name);
        }
        #endregion

        /// <summary>
        /// Eq还是HL Filter
        /// </summary>
        public FIR_EQModelType HLOrEQType { get; set; }
        /// <summary>
        /// eq滤波器中的类型
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<DevOperate.ComboxItem> _EQTypeList;
        /// <summary>
        /// Replacing the list raises a notice, and because the backing field starts as null, there
        /// are no type choices until a list is assigned.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DevOperate.ComboxItem> EQTypeList
        {
            get => _EQTypeList;
            set
            {
                _EQTypeList = value;
                this.RaisePropertyChanged();
            }
        }
    }
}
