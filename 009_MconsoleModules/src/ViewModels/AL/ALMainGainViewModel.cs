using AppHelper;
using DevOperate;
using Mconsole.Commom;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections;
using System.Collections.Generic;

namespace Mconsole.Modules.ViewModels.AL
{
    /// <summary>
    /// 主界面增益视图
    /// </summary>
    public class ALMainGainViewModel : BindableBase
    {
        public DevMess CurMess
        {
            get
            {
                return Dictionaries.curDevMess;
            }
        }
        /// <summary>
        /// Null when the current device has no Guid, and a Guid absent from curDevRelatedInfo
        /// throws.
        /// </summary>
        public DevRelatedInfo CurDevRel
        {
            get
            {
                if (Dictionaries.curDevMess.DevGuid == null)
                    return null;
                return Dictionaries.curDevRelatedInfo[Dictionaries.curDevMess.DevGuid];
            }
        }
        public ALMainGainViewModel()
        {
        }
        private DelegateCommand<object> _ValueChangedCommand;
        public DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return _ValueChangedCommand ?? (_ValueChangedCommand = new DelegateCommand<object>(ExecuteCommandName));
            }
        }

        /// <summary>
        /// The timer drains _sliderStack, and both must be assigned before SliderTiemMethod runs.
        /// </summary>
        private System.Timers.Timer _sliderTime;

        private Stack _sliderStack;

        public ProGain _gainValue;

        public ProGain GainValue
        {
            get { return _gainValue; }
            set { SetProperty(ref _gainValue, value); }
        }
        /// <summary>
        /// 滑动增益改变
        /// </summary>
        /// <param name="sender"></param>
        public void ExecuteCommandName(object sender)
        {
            Plugin.WriteOp("GainValue value-changed");
            this.Dispatcher(() =>
            {
            });
        }

        #region 增益值改变
        /// <summary>
        /// 增益改变
        /// </summary>
        /// <param name="obj"></param>
        private void Gain_ChangedEvent(string obj)
        {

        }
        private void Gain_TextChangedEvent(string obj)
        {
        }
        #endregion
        /// <summary>
        /// 滑动时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderTiemMethod(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Pop takes the newest queued value, and it throws if the stack is already empty when
            // the timer fires.
            ProGain value = (ProGain)_sliderStack.Pop();
          
            // The timer stops once the stack has no more values, so it only runs while slider
            // values are waiting.
            if (_sliderStack.Count == 0)
                _sliderTime.Stop();
        }
    }
}
