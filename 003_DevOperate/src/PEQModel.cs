/*
 * Describes the editable limits for one indexed entry: scalar MinFc and MaxFc, Q and gain bounds
 * held per key in string-keyed dictionaries, step sizes for frequency, Q and gain, and a TypeList
 * mapping names to bytes. Most setters store the value and call RaisePropertyChanged, but
 * IsSelected and SelectedIndex store silently. PeqValueChangedEvent is raised only by an explicit
 * PeqValueChangedInvoke call, never by the setters.
 */
using DevOperat;
using System;
using System.Collections.Generic;
using System.Web;

namespace DevOperate
{
    public class PeqModel : ProBaseModel
    {
        private double _minfc;

        public double MinFc
        {
            get { return _minfc; }
            set { _minfc = value; RaisePropertyChanged(); }
        }

        private int _index;

        public int Index
        {
            get { return _index; }
            set { _index = value; RaisePropertyChanged(); }
        }
        private double _maxfc;

        public double MaxFc
        {
            get { return _maxfc; }
            set { _maxfc = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// The four dictionaries notify only when replaced whole; adding, removing or changing
        /// entries inside one bypasses the setter, so no notification is raised for that. They are
        /// null until assigned, so lookups before then throw.
        /// </summary>
        private Dictionary<string, double> _minq;

        public Dictionary<string, double> MinQ
        {
            get { return _minq; }
            set { _minq = value; RaisePropertyChanged(); }
        }
        private Dictionary<string, double> _maxQ;

        public Dictionary<string, double> MaxQ
        {
            get { return _maxQ; }
            set { _maxQ = value; RaisePropertyChanged(); }
        }
        private Dictionary<string, double> _mingain;

        public Dictionary<string, double> MinGain
        {
            get { return _mingain; }
            set { _mingain = value; RaisePropertyChanged(); }
        }
        private Dictionary<string, double> _maxgain;

        public Dictionary<string, double> MaxGain
        {
            get { return _maxgain; }
            set { _maxgain = value; RaisePropertyChanged(); }
        }
        private double _qstep;

        public double QStep
        {
            get { return _qstep; }
            set { _qstep = value; RaisePropertyChanged(); }
        }
        private double _gainstep;

        public double GainStep
        {
            get { return _gainstep; }
            set { _gainstep = value; RaisePropertyChanged(); }
        }
        private double _fcstep;

        public double FcStep
        {
            get { return _fcstep; }
            set { _fcstep = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Values are bytes, so each type code must fit in 0 to 255.
        /// </summary>
        private Dictionary<string, byte> _typelist;

        public Dictionary<string, byte> TypeList
        {
            get { return _typelist; }
            set { _typelist = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Stores without RaisePropertyChanged, so no change notification is raised for this or for
        /// SelectedIndex.
        /// </summary>
        private bool _isselected;

        public bool IsSelected
        {
            get { return _isselected; }
            set { _isselected = value; }
        }

        private int _selectedindex;

        public int SelectedIndex
        {
            get { return _selectedindex; }
            set { _selectedindex = value; }
        }

        public event Action<string> PeqValueChangedEvent;

        /// <summary>
        /// Always sends an empty string; with no subscribers the call does nothing.
        /// </summary>
        public void PeqValueChangedInvoke()
        {
            PeqValueChangedEvent?.Invoke("");
        }
    }
}
