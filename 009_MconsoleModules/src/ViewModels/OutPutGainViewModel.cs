/*
 * Adds limiter and compressor bypass entries, a limiter meter and a work-mode model to the gain
 * base, each raising PropertyChanged when set, and hands function clicks to FunctionEvent
 * subscribers.
 */
using System;
using DevOperate;
using Mconsole.Commom.MVVM;

namespace Mconsole.Modules.ViewModels
{
    public class OutPutGainViewModel : ViewModels.FunctionModule.GainViewModelBase
    {
        private ProBypass _limitByPass;
        public event Action<OutPutGainViewModel, ChannelFunction> FunctionEvent;
        public ProBypass LimitByPass
        {
            get { return _limitByPass; }
            set { _limitByPass = value; RaisePropertyChanged(); }
        }
        private ProBypass _compByPass;

        public ProBypass CompByPass
        {
            get
            {
                return _compByPass;
            }
            set
            {
                _compByPass = value; RaisePropertyChanged();
            }
        }
        public LimitVU Limit_VU
        {
            get { return _limit_VU; }
            set { _limit_VU = value; RaisePropertyChanged(); }
        }
        private LimitVU _limit_VU;
        public WorkModeModel WorkModeJob
        {
            get { return _workModeJob; }
            set { _workModeJob = value; RaisePropertyChanged(); }
        }
        private WorkModeModel _workModeJob;
        public override void Function_Click(ChannelFunction parameter)
        {
            // Passes itself as sender so one handler can serve several output channels; with no
            // subscribers the click does nothing.
            FunctionEvent?.Invoke(this, parameter);
        }
    }
}
