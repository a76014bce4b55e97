namespace Mconsole.Modules.ViewModels
{
    using Calvonia.Modules.Models.FunctionModule;
    using DevOperate;
    using Mconsole.Services;
    using Prism.Commands;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// 自动麦克风混音类的视图模型
    /// </summary>
    public class AutoMixViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// AutoMix表格
        /// </summary>
        public ObservableCollection<AutoMixModel> AutoMixList { get; set; }

        /// <summary>
        /// 输出设置
        /// </summary>
        public ProAutoMix_Out_Set AutoMix_Out { get; set; }

        /// <summary>
        /// 自动Mix设置M0
        /// </summary>
        public ObservableCollection<ProMixer> AutoMixMixerList { get; set; }

        private bool _outSwitch = true;

        public bool OutSwitch
        {
            get
            {
                return _outSwitch;
            }
            set
            {
                SetProperty(ref _outSwitch, value);
            }
        }

        public DelegateCommand OutSwitchCommand { get; }

        public DelegateCommand ResetAutoMix_OutCommand { get; }

        /// <summary>
        /// 输出Mute
        /// </summary>
        public DelegateCommand<ProMixer> AutoMix_OutMute_Command { get; }

        /// <summary>
        /// 输入按钮
        /// </summary>
        public DelegateCommand<ProAutoMix_In_Set> AutoMix_In_Btn_Command { get; }

        public AutoMixViewModel()
        {
            OutSwitchCommand = new DelegateCommand(ExecuteOutSwitchCommand);
            ResetAutoMix_OutCommand = new DelegateCommand(ExecuteResetAutoMix_Out);
            AutoMix_OutMute_Command = new DelegateCommand<ProMixer>(ExecuteAutoMix_OutMute_Command);
            AutoMix_In_Btn_Command = new DelegateCommand<ProAutoMix_In_Set>(ExecuteAutoMix_In_Btn_Command);
            CreateData();
        }

        /// <summary>
        /// 创建数据
        /// </summary>
        public override void CreateData()
        {
            AutoMixList = new ObservableCollection<AutoMixModel>();
            AutoMixMixerList = new ObservableCollection<ProMixer>();
            AutoMix_Out = CurMess?.AutoMixOut;
            // The device's auto-mix mixers, in enumeration order.
            foreach (var kv in CurMess?.AutoMix_MixerList ?? new())
            {
                AutoMixMixerList.Add(kv.Value);
            }
            foreach (var kv in CurMess?.AutoMixInList ?? new())
            {
                AutoMixList.Add(new AutoMixModel { Channal = kv.Key, AutoMix_In = kv.Value, Chanel_Name = CurMess.In_ChannelNames?.GetValueOrDefault(kv.Key) });
            }
            // An edit of the output's slope, gain or response time is sent as it is made.
            if (AutoMix_Out?.Mixer != null)
                AutoMix_Out.Mixer.AutoPropertyChangedEvent += SliderChangeMethod;
        }

        private void SliderChangeMethod(string channel)
        {
            Send(AutoMix_Out, CFunIndex.FUN_AUTOMIX_OUT_SET);
        }

        /// <summary>A closed panel no longer sends the output's edits.</summary>
        public override void Dispose()
        {
            if (AutoMix_Out?.Mixer != null)
                AutoMix_Out.Mixer.AutoPropertyChangedEvent -= SliderChangeMethod;
        }

        /// <summary>Sends a block the view has set to the panel's device.</summary>
        private void Send(object block, CFunIndex fun)
        {
            if (block != null)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, block, fun);
        }

        /// <summary>
        /// 连接
        /// </summary>
        private void ExecuteOutSwitchCommand()
        {
            // Sends each auto-mix mixer with the mute it holds.
            foreach (ProMixer mixer in AutoMixMixerList)
            {
                Send(mixer, CFunIndex.FUN_MIXER_SET);
            }
        }

        /// <summary>
        /// AutoMixOut静音
        /// </summary>
        /// <param name="proMixer"></param>
        private void ExecuteAutoMix_OutMute_Command(ProMixer proMixer)
        {
            if (proMixer?.Mixer == null) return;
            proMixer.Mixer.Mute = (byte)(proMixer.Mixer.Mute == 0 ? 1 : 0);
            Send(proMixer, CFunIndex.FUN_MIXER_SET);
        }

        /// <summary>
        /// 重置AutoMixOut
        /// </summary>
        private void ExecuteResetAutoMix_Out()
        {
            // Nothing is sent to the device here.
        }

        /// <summary>
        /// AutoMix_In开关
        /// </summary>
        /// <param name="proAutoMix_In_Set"></param>
        private void ExecuteAutoMix_In_Btn_Command(ProAutoMix_In_Set proAutoMix_In_Set)
        {
            // Sends the input's block with the switch the view set.
            Send(proAutoMix_In_Set, CFunIndex.FUN_AUTOMIX_IN_SET);
        }
    }
}
