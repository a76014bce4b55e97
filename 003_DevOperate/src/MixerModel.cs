/*
 * Exposes a gain range with a step, an enabled flag and a project name to COM, built on
 * ProBaseModel.
 */
using DevOperat;
using System.Runtime.InteropServices;

namespace DevOperate
{
    [ComVisible(true)]
    public class MixerModel : ProBaseModel
    {
        /// <summary>
        /// MaxGain and MinGain are auto properties, so setting them calls no RaisePropertyChanged,
        /// unlike Step, IsEnabled and ProName; nothing keeps MinGain at or below MaxGain.
        /// </summary>
        public double MaxGain { get; set; }

        public double MinGain { get; set; }

        private double _step;

        public double Step
        {
            get { return _step; }
            set { _step = value; RaisePropertyChanged(); }
        }
        private bool _isenabled;

        public bool IsEnabled
        {
            get { return _isenabled; }
            set { _isenabled = value; RaisePropertyChanged(); }
        }

        private string _proName;
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProName
        {
            get { return _proName; }
            set { _proName = value; RaisePropertyChanged(); }
        }

    }
}
