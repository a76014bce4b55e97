/*
 * Holds an adjustable range, MinFc to MaxFc with a Step, plus a TypeList mapping names to
 * integers, all exposed to COM. Every setter stores the value and then calls RaisePropertyChanged
 * from ProBaseModel, while HLpfValueChangedInvoke lets callers raise HLpfValueChangedEvent on
 * demand.
 */
using DevOperat;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DevOperate
{
    [ComVisible(true)]
    public class HlpfModel : ProBaseModel
    {
        private double _minfc;

        public double MinFc
        {
            get { return _minfc; }
            set { _minfc = value; RaisePropertyChanged(); }
        }
        private double _maxfc;

        public double MaxFc
        {
            get { return _maxfc; }
            set { _maxfc = value; RaisePropertyChanged(); }
        }
        private double _step;

        public double Step
        {
            get { return _step; }
            set { _step = value; RaisePropertyChanged(); }
        }
        private Dictionary<string, int> _typelist;

        public Dictionary<string, int> TypeList
        {
            get { return _typelist; }
            set { _typelist = value; RaisePropertyChanged(); }
        }


        /// <summary>
        /// Fires only when HLpfValueChangedInvoke is called, never from the setters, and always
        /// with an empty string argument.
        /// </summary>
        public event Action<string> HLpfValueChangedEvent;

        public void HLpfValueChangedInvoke()
        {
            // The null-conditional call makes invoking with no subscribers do nothing.
            HLpfValueChangedEvent?.Invoke("");
        }
    }
}
