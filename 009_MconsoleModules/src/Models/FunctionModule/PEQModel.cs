using DevOperate;
using Mconsole.Modules.Models.EQ;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Media;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// Binds one channel's filters, parametric EQ bands, bypass state and chart drawing settings,
    /// with a de-duplicating change event.
    /// </summary>
    public class PEQModel : FunctionModelBase
    {
        private bool _isSelected;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<string,PEQModel> ProSettingChanged;
        private ProHlpf _lpf;
        private ProHlpf _hpf;
        private ObservableCollection<ProPeq> _peq;
        private ProChanel_Name_Set _chanel_Name;
        private ProBypass _eqallbypass;
        private bool _ALLBypass;
        private Brush _lineBrush;
        private bool _isShowLine;
        private EQChartModel _EQChart;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// A handler already subscribed is not added twice, so one raise calls it once.
        /// </summary>
        public event Action<string,PEQModel> ChangedEvent
        {
            add
            {
                Delegate[] invocationList = ProSettingChanged?.GetInvocationList();
                if (invocationList == null || !invocationList.Contains(value))
                    ProSettingChanged = (Action<string, PEQModel>)Delegate.Combine(ProSettingChanged, value);
            }
            remove { ProSettingChanged = (Action<string, PEQModel>) Delegate.Remove(ProSettingChanged, value); }
        }
        public ProHlpf Lpf
        {
            get { return _lpf; }
            set { SetProperty(ref _lpf, value); }
        }

        public ProHlpf Hpf
        {
            get { return _hpf; }
            set { SetProperty(ref _hpf, value); }
        }

        /// <summary>
        /// Replacing the collection notifies; changes to individual bands do not pass through this
        /// setter.
        /// </summary>
        public ObservableCollection<ProPeq> Peq
        {
            get { return _peq; }
            set { SetProperty(ref _peq, value); }
        }

        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { SetProperty(ref _chanel_Name, value); }
        }

        public ProBypass EQAllByPass
        {
            get { return _eqallbypass; }
            set { SetProperty(ref _eqallbypass, value); }
        }

        /// <summary>
        /// The getter ignores the stored field and always recomputes from the filters, so setting
        /// this only raises a notification.
        /// </summary>
        public bool ALLBypass
        {
            get { return GetALLBypass(); }
            set { SetProperty(ref _ALLBypass, value); }
        }
        /// <summary>
        /// True when any of the low-pass, high-pass or whole-EQ bypass names is something other
        /// than "Defeat". A null or empty filter name counts as not bypassed, but a null
        /// EQAllByPass name counts as bypassed. Lpf, Hpf, their ProBypass and EQAllByPass must all
        /// be non-null, or this throws.
        /// </summary>
        public bool GetALLBypass()
        {
            return !string.IsNullOrEmpty(Lpf.ProBypass.ProName) && Lpf.ProBypass.ProName!="Defeat" ||
                   !string.IsNullOrEmpty(Hpf.ProBypass.ProName) && Hpf.ProBypass.ProName != "Defeat" || EQAllByPass.ProName != "Defeat";
        }

        public Brush LineBrush
        {
            get { return _lineBrush; }
            set { SetProperty(ref _lineBrush, value); }
        }

        public bool IsShowLine
        {
            get { return _isShowLine; }
            set { SetProperty(ref _isShowLine, value); }
        }

        public EQChartModel EQChart
        {
            get { return _EQChart; }
            set { SetProperty(ref _EQChart, value); }
        }
    }
}
