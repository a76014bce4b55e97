/*
 * Binding model for one input source row: it carries device parameter objects for gain, name,
 * delay and VU, alongside display values for level, gain and delay, with each unit kept in its own
 * string. Each property notifies on its own through SetProperty, so the parameter objects and
 * their display strings stay independent and whoever writes one must also update the other.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Models;
using Mconsole.RBAC.Models;
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 输入源
    /// </summary>
    public class InPutSourceModel : BindableBase
    {
        private ProGain _gainValue;
        /// <summary>
        /// 名称
        /// </summary>
        private ProChanel_Name_Set _chanel_Name;
        /// <summary>
        /// 静音，Level，延迟
        /// </summary>
        private ProDelay _proDelayValue;
        private ProVu _proVuValue;
        /// <summary>
        /// Starts as an empty string rather than null, so a binding shows an empty name before any
        /// value is set.
        /// </summary>
        private string _proname = "";//监控通知名称
        /// <summary>
        /// 按键按下时name只读
        /// </summary>
        private bool _isReadNameText = false;
        /// <summary>
        /// Level is numeric, unlike Gain and Delayed, which are strings with separate unit fields;
        /// the class does no formatting or conversion between them.
        /// </summary>
        private double _level;
        private string _levelUnit;
        private string _gain;
        private string _gainUnit;
        private string _delayed;
        private string _delayedUnit;

        public ProGain GainValue { get => _gainValue; set => SetProperty(ref _gainValue, value); }
        public ProChanel_Name_Set Chanel_Name { get => _chanel_Name; set => SetProperty(ref _chanel_Name, value); }
        public ProDelay ProDelayValue { get => _proDelayValue; set => SetProperty(ref _proDelayValue, value); }
        public ProVu ProVuValue { get => _proVuValue; set => SetProperty(ref _proVuValue, value); }
        public string ProName { get => _proname; set => SetProperty(ref _proname, value); }
        public bool IsReadNameText { get => _isReadNameText; set => SetProperty(ref _isReadNameText, value); }
        public double Level { get => _level; set => SetProperty(ref _level, value); }
        public string LevelUnit { get => _levelUnit; set => SetProperty(ref _levelUnit, value); }
        public string Gain { get => _gain; set => SetProperty(ref _gain, value); }
        public string GainUnit { get => _gainUnit; set => SetProperty(ref _gainUnit, value); }
        public string Delayed { get => _delayed; set => SetProperty(ref _delayed, value); }
        public string DelayedUnit { get => _delayedUnit; set => SetProperty(ref _delayedUnit, value); }

        private bool _state;

        public bool State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }
        /// <summary>
        /// 是否编辑
        /// </summary>
        private bool _isEable;

        public bool IsEable { get => _isEable; set => SetProperty(ref _isEable, value); }
    }
}
