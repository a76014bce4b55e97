/*
 * Backs the test-signal dialog. It binds a mode selector and the current device's sine, pink-noise
 * and white-noise generator blocks, and sends a block to the device once its sliders stop moving.
 * On open it takes the blocks from the shared device state and subscribes to their property
 * changes. Each change pushes onto that generator's stack and restarts one 200 ms timer shared by
 * all three generators. When the timer fires, each generator with pending entries has its stack
 * cleared and its whole block sent through SendTestSignal. Closing unsubscribes and drops pending
 * sends, and switching mode drops them too.
 */
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Timers;
using DevOperate;
using Mconsole.Commom.Models;
using Mconsole.Commom;
using Mconsole.Services;

namespace Mconsole.Modules.ViewModels
{
    
    public class TestSignalSettingsViewModel : ViewModelBase, IDialogAware
    {
        string _lang = null;
        /// <summary>
        /// Set from the "Channel" dialog parameter on open and pushed with each slider change. The
        /// stacks only mark that a change is pending, so the pushed value is never read back.
        /// </summary>
        private string Channel;

        /// <summary>
        /// The option list is built here, so it is filled before the view binds and before any
        /// dialog parameters arrive.
        /// </summary>
        public TestSignalSettingsViewModel()
        {
            _okCommand = new DelegateCommand<string>(OKClick);
            _cancelCommand = new DelegateCommand<string>(CancelClick);
            _selectCommand = new DelegateCommand<ProInputMode>(Select_Click);
            _onCommand = new DelegateCommand<string>(On_Click);
            CreateData();
        }

        /// <summary>
        /// Read from the shared CSysMess on every access rather than cached. OnDialogOpened takes
        /// its generator blocks from here, and each send targets CurDevRel as it is when the timer
        /// fires.
        /// </summary>
        public DevMess CurMess
        {
            get { return CSysMess.CurMess; }
        }
        public DevRelatedInfo CurDevRel
        {
            get { return CSysMess.CurDevRel; }
        }

        bool _switchVisible = true;
        public bool SwitchVisible
        {
            get { return _switchVisible; }
            set { _switchVisible = value; RaisePropertyChanged(); }
        }
        //【设置选项】Option选项的List
        private ObservableCollection<ComboxItemUInt> _cobList;

        /// <summary>
        /// Values 0, 1 and 2 stand for pink noise, white noise and the sine generator. The names
        /// come from LanguageUtils, so they are in the language active when the view model is
        /// created.
        /// </summary>
        private void CreateData()
        {
            this.CobList = new ObservableCollection<ComboxItemUInt>();
            this.CobList.Add(new ComboxItemUInt() { ProName = LanguageUtils.get("PinkNoise"), Value = 0 });
            this.CobList.Add(new ComboxItemUInt() { ProName = LanguageUtils.get("WhiteNoise"), Value = 1 });
            this.CobList.Add(new ComboxItemUInt() { ProName = LanguageUtils.get("SineWaveGenerator"), Value = 2 });
        }
        public ObservableCollection<ComboxItemUInt> CobList
        {
            get { return _cobList; }
            set { _cobList = value; RaisePropertyChanged(); }
        }

        public string Title { get; set; }

        private ProInputMode _selectMode;
        

        public ProInputMode SelectMode
        {
            get { return _selectMode; }
            set { _selectMode = value; RaisePropertyChanged(); }
        }
        private ProSineWave _sine;

        public ProSineWave Sine
        {
            get { return _sine; }
            set { _sine = value; RaisePropertyChanged(); }
        }
        private ProPinkNoise _pinkNoise;

        public ProPinkNoise PinkNoise
        {
            get { return _pinkNoise; }
            set { _pinkNoise = value; RaisePropertyChanged(); }
        }
        private ProWhiteNoise _whiteNoise;

        public ProWhiteNoise WhiteNoise
        {
            get { return _whiteNoise; }
            set { _whiteNoise = value; RaisePropertyChanged(); }
        }
        DelegateCommand<string> _okCommand;
        public DelegateCommand<string> OKCommand
        {
            get
            {
                return _okCommand;
            }
        }
        DelegateCommand<string> _cancelCommand;
        public DelegateCommand<string> CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
        }

        DelegateCommand<ProInputMode> _selectCommand;
        public DelegateCommand<ProInputMode> SelectCommand
        {
            get
            {
                return _selectCommand;
            }
        }
        DelegateCommand<string> _onCommand;
        public DelegateCommand<string> OnCommand
        {
            get
            {
                return _onCommand;
            }
        }



        /// <summary>
        /// Pending slider sends are dropped before the mode changes.
        /// </summary>
        private void Select_Click(ProInputMode value)
        {
            try
            {  
                    this.Dispose();
                this.SelectMode = value;
            }
            catch (Exception e)
            {
             
            }

        }
        /// <summary>
        /// Only drops pending slider sends; the value is not used.
        /// </summary>
        private void On_Click(string value)
        {
            try
            {
                this.Dispose();
            }
            catch (Exception e)
            {
             
            }

        }
        /// <summary>
        /// One timer serves all three generators, so a change on any of them restarts the 200 ms
        /// wait for every pending send.
        /// </summary>
        Timer _sliderTime;
        Stack Sine_sliderStack;
        /// <summary>
        /// Debounce step: the push marks a pending change, and the timer is stopped and restarted,
        /// so a burst of changes ends in one wait of 200 ms after the last. Example: changes at 0,
        /// 80 and 150 ms leave three entries, and the timer fires at about 350 ms.
        /// </summary>
        private void Sine_SliderChangeMethod(string channel)
        {
            if (Sine_sliderStack == null)
            {
                Sine_sliderStack = new Stack();
            }
            Sine_sliderStack.Push(channel);

            if (_sliderTime == null)
            {
                _sliderTime = new Timer(200);
                _sliderTime.Interval = 200;
            }
            else
            {
                _sliderTime.Stop();
            }
            _sliderTime.Elapsed += SliderTiemMethod;
            _sliderTime.Start();
        }
        Stack PinkNoise_sliderStack;
        /// <summary>
        /// Same debounce as the sine generator, with its own stack but the shared timer.
        /// </summary>
        private void PinkNoise_SliderChangeMethod(string channel)
        {
            if (PinkNoise_sliderStack == null)
            {
                PinkNoise_sliderStack = new Stack();
            }
            PinkNoise_sliderStack.Push(channel);

            if (_sliderTime == null)
            {
                _sliderTime = new System.Timers.Timer(200);
                _sliderTime.Interval = 200;
            }
            else
            {
                _sliderTime.Stop();
            }
            _sliderTime.Elapsed += SliderTiemMethod;
            _sliderTime.Start();
        }
        Stack WhiteNoise_sliderStack;
        /// <summary>
        /// Same debounce for white noise, again on the shared timer.
        /// </summary>
        private void WhiteNoise_SliderChangeMethod(string channel)
        {
            if (WhiteNoise_sliderStack == null)
            {
                WhiteNoise_sliderStack = new Stack();
            }
            WhiteNoise_sliderStack.Push(channel);

            if (_sliderTime == null)
            {
                _sliderTime = new System.Timers.Timer(200);
                _sliderTime.Interval = 200;
            }
            else
            {
                _sliderTime.Stop();
            }
            _sliderTime.Elapsed += SliderTiemMethod;
            _sliderTime.Start();
        }
        /// <summary>
        /// Runs on a thread-pool thread, because System.Timers.Timer raises Elapsed there when it
        /// has no synchronizing object. Each generator is checked in turn: a non-empty stack is
        /// cleared and the block's current values are sent. Several entries from one slider drag
        /// therefore end in a send of the final state.
        /// </summary>
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            if (Sine_sliderStack != null && Sine_sliderStack.Count > 0)
            {
                _sliderTime.Stop();
                Sine_sliderStack.Clear();
                // When Instance is null the pending change is cleared without a send.
                DevOperateRelevantMethod.Instance?.SendTestSignal(CurDevRel, Sine);
            }
            if (PinkNoise_sliderStack != null && PinkNoise_sliderStack.Count > 0)
            {
                _sliderTime.Stop();
                PinkNoise_sliderStack.Clear();
                DevOperateRelevantMethod.Instance?.SendTestSignal(CurDevRel, PinkNoise);
            }
            if (WhiteNoise_sliderStack != null && WhiteNoise_sliderStack.Count > 0)
            {
                _sliderTime.Stop();
                WhiteNoise_sliderStack.Clear();
                DevOperateRelevantMethod.Instance?.SendTestSignal(CurDevRel, WhiteNoise);
            }


        }

        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// Closing is never refused.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>The closed dialog no longer sends what the generators' blocks report.</summary>
        public void OnDialogClosed()
        {
            // The blocks live in the shared device state and outlive the dialog. Without this
            // removal, their changes would keep reaching this closed view model and its timer.
            if (Sine?.SineWave != null) Sine.SineWave.PropertyChanged -= SineChanged;
            if (PinkNoise?.PinkNoise != null) PinkNoise.PinkNoise.PropertyChanged -= PinkNoiseChanged;
            if (WhiteNoise?.WhiteNoise != null) WhiteNoise.WhiteNoise.PropertyChanged -= WhiteNoiseChanged;
            Dispose();
        }
        /// <summary>
        /// An empty or null key does nothing; any other key drops pending slider sends.
        /// </summary>
        private void OKClick(string Key)
        {
            try
            {
                if (Key == null || Key=="")
                {
                    return;
                }
                Dispose();
            }
            catch (Exception e)
            {

            }
            
        }
        /// <summary>
        /// Cancel closes with ButtonResult.Cancel.
        /// </summary>
        private void CancelClick(string Key)
        {
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }
        /// <summary>Opens on the channel the caller names, with the device's generator blocks.</summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // A null parameters object leaves Channel null. The three blocks are null when there
            // is no current device message.
            Channel = parameters?.GetValue<string>("Channel");
            Sine = CurMess?.DevSineWave;
            PinkNoise = CurMess?.DevPinkNoise;
            WhiteNoise = CurMess?.DevWhiteNoise;
            // A slider moved on a generator changes its block; the change is sent once the slider rests.
            if (Sine?.SineWave != null) Sine.SineWave.PropertyChanged += SineChanged;
            if (PinkNoise?.PinkNoise != null) PinkNoise.PinkNoise.PropertyChanged += PinkNoiseChanged;
            if (WhiteNoise?.WhiteNoise != null) WhiteNoise.WhiteNoise.PropertyChanged += WhiteNoiseChanged;
        }

        /// <summary>
        /// All three handlers ignore which property changed, so any change on a block schedules a
        /// send of the whole block.
        /// </summary>
        private void SineChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => Sine_SliderChangeMethod(Channel);
        private void PinkNoiseChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PinkNoise_SliderChangeMethod(Channel);
        private void WhiteNoiseChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => WhiteNoise_SliderChangeMethod(Channel);

        /// <summary>Stops the pending slider sends.</summary>
        private void Dispose()
        {
            _sliderTime?.Stop();
            Sine_sliderStack?.Clear();
            PinkNoise_sliderStack?.Clear();
            WhiteNoise_sliderStack?.Clear();
        }
    }
}
