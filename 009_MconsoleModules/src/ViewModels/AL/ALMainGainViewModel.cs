/*
 * Binds the current device's main gain to a slider and a text box, and forwards each change to the
 * device. GainValue is read once from the current device message at construction. Text edits are
 * parsed and sent at once. Slider changes are queued on a stack and sent from a 100 ms timer tick.
 * Both paths end in Gain_ChangedEvent, which copies Value and Mute into the device's related info
 * before calling SendMainGain.
 */
using AppHelper;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Services;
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
        public DevRelatedInfo CurDevRel
        {
            get
            {
                // Without a current device guid there is no related info; the dictionary indexer
                // throws if the guid has no entry.
                if (Dictionaries.curDevMess?.DevGuid == null)
                    return null;
                return Dictionaries.curDevRelatedInfo[Dictionaries.curDevMess.DevGuid];
            }
        }
        public ALMainGainViewModel()
        {
            // Captured once, so a later change of the current device is not picked up by this
            // instance.
            GainValue = CurMess?.MainGain;
            _sliderStack = new Stack();
            // The Elapsed handler runs on a thread-pool thread, not the UI thread.
            _sliderTime = new System.Timers.Timer(100);
            _sliderTime.Elapsed += SliderTiemMethod;
            // With no Gain object, typed text is never handled; only slider changes reach the
            // device.
            if (GainValue?.Gain != null)
                GainValue.Gain.TextChangedEvent += Gain_TextChangedEvent;
        }
        private DelegateCommand<object> _ValueChangedCommand;
        public DelegateCommand<object> ValueChangedCommand
        {
            get
            {
                return _ValueChangedCommand ?? (_ValueChangedCommand = new DelegateCommand<object>(ExecuteCommandName));
            }
        }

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
            LogHelper.Info.AddLogStr("GainValue value-changed");
            // This pushes the GainValue reference and not a copy, so every queued entry sends
            // whatever value the gain holds when the tick fires.
            _sliderStack.Push(GainValue);
            _sliderTime.Start();
        }

        #region 增益值改变
        /// <summary>
        /// 增益改变
        /// </summary>
        /// <param name="obj"></param>
        private void Gain_ChangedEvent(string obj)
        {
            DevRelatedInfo rel = CurDevRel;
            if (rel == null || GainValue?.Gain == null) return;
            // The string argument is ignored; Value and Mute always come from GainValue.Gain.
            rel.MainGain.Value = GainValue.Gain.Value;
            rel.MainGain.Mute = GainValue.Gain.Mute;
            DevOperateRelevantMethod.Instance.SendMainGain(rel);
        }
        private void Gain_TextChangedEvent(string obj)
        {
            // Text that does not parse as a float, such as an empty box, leaves the gain and the
            // device unchanged.
            if (!float.TryParse(obj, out float value)) return;
            GainValue.Gain.Value = value;
            Gain_ChangedEvent(obj);
        }
        #endregion
        /// <summary>
        /// 滑动时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderTiemMethod(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each tick sends one queued entry. Several slider moves within 100 ms are sent one
            // per tick until the stack is empty.
            ProGain value = (ProGain)_sliderStack.Pop();
            Gain_ChangedEvent(value.Gain.Value.ToString());
          
            if (_sliderStack.Count == 0)
                _sliderTime.Stop();
        }
    }
}
