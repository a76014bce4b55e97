namespace Mconsole.Modules.ViewModels
{
    using AppHelper.Helpers;
    using DevOperate;
    using Mconsole.Modules.Models.FunctionModule;
    using Prism.Commands;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Timers;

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
        }

        /// <summary>
        /// 创建数据
        /// </summary>
        public override void CreateData()
        {
            AutoMixList = new ObservableCollection<AutoMixModel>();
            AutoMixMixerList = new ObservableCollection<ProMixer>();
            AutoMix_Out = Param.AutoMix_Out;
            // Only mixers whose key contains "M0" are listed, from every group, in enumeration
            // order. Each value is cast to ProMixer, and the cast throws if the value is another
            // type.
            foreach (var kv in Param.Mixers)
            {
                foreach (var item in kv.Value)
                {
                    if (item.Key.Contains("M0"))
                    {
                        ProMixer proMixer = (ProMixer)item.Value;
                        AutoMixMixerList.Add(proMixer);
                    }
                }
            }
            foreach (var kv in Param.AutoMix_In)
            {
                AutoMixList.Add(new AutoMixModel(kv.Key, kv.Value));
            }
            // Loops to the longer list's length. Index i pairs the Gated and Mix entries. For
            // example, 3 gated and 2 mix entries give both at i = 0 and 1, and gated only at i =
            // 2.
            var dataCount = Math.Max(AutoMix_Out.GatedList_Q.Count, AutoMix_Out.MixList_Q.Count);
            for (int i = 0; i < dataCount; i++)
            {
                bool f1 = Param.AutoMix_Out.GatedList_Q.Count > i;
                bool f2 = Param.AutoMix_Out.MixList_Q.Count > i;
                if (f1 && f2)
                {
                    // Presets proParam to the last parameter whose display contains "Mix", so
                    // Display holds text before it is parsed.
                    ProParam proParam = new ProParam();
                    foreach (var kv in proParam.GetParams())
                    {
                        if (kv.Value.Contains("Mix"))
                        {
                            proParam.Model = kv.Key;
                            proParam.Display = kv.Value;
                        }
                    }
                    // Reads the current fader gain from the device, using the entry's MixerPath.
                    Param.AutoMix_Out.GatedList_Q[i].Model = AIApi.Mixer.GetParameterValue(
                        "Rx.Main.AEC.AutoMix.Gated_" + AutoMix_Out.GatedList_Q[i].MixerPath + ".Fader.Gain");
                    Param.AutoMix_Out.MixList_Q[i].Model = AIApi.Mixer.GetParameterValue(
                        "Rx.Main.AEC.AutoMix.Mix_" + AutoMix_Out.MixList_Q[i].MixerPath + ".Fader.Gain");
                    proParam.Model = Param.AutoMix_Out.GatedList_Q[i].Model;
                    // decimal.Parse uses the current culture and throws FormatException if Display
                    // is not numeric.
                    Param.AutoMix_Out.GatedList_Q[i].Volume = decimal.Parse(proParam.Display);
                    foreach (var kv in proParam.GetParams())
                    {
                        // Picks the last key that contains the volume text followed by a dot. For
                        // example, Volume 3 matches "3." and also "13.".
                        if (kv.Key.Contains(Param.AutoMix_Out.GatedList_Q[i].Volume.ToString() + "."))
                        {
                            proParam.Model = kv.Key;
                            proParam.Display = kv.Value;
                        }
                    }
                    Param.AutoMix_Out.GatedList_Q[i].Volume_Model = proParam.Model;
                    Param.AutoMix_Out.GatedList_Q[i].Volume_Display = proParam.Display;
                    proParam.Model = Param.AutoMix_Out.MixList_Q[i].Model;
                    Param.AutoMix_Out.MixList_Q[i].Volume = decimal.Parse(proParam.Display);
                    foreach (var kv in proParam.GetParams())
                    {
                        if (kv.Key.Contains(Param.AutoMix_Out.MixList_Q[i].Volume.ToString() + "."))
                        {
                            proParam.Model = kv.Key;
                            proParam.Display = kv.Value;
                        }
                    }
                    Param.AutoMix_Out.MixList_Q[i].Volume_Model = proParam.Model;
                    Param.AutoMix_Out.MixList_Q[i].Volume_Display = proParam.Display;
                    // Gated entries report with the MuteC and GateC prefixes, and Mix entries with
                    // MuteE and GateE. Mixer_ChangedEvent acts only on "MuteE.Sw.Mute".
                    SubscribeParameter(
                        Param.AutoMix_Out.GatedList_Q[i].MixerPath + ".Sw.Mute",
                       ae => { Mixer_ChangedEvent("MuteC" + ae.Param); },
                        20,
                        1);
                    SubscribeParameter(
                        Param.AutoMix_Out.GatedList_Q[i].MixerPath + ".Fader.Gain",
                         ae => { Mixer_ChangedEvent("GateC" + ae.Param); },
                        20,
                        1);
                    SubscribeParameter(
                        Param.AutoMix_Out.MixList_Q[i].MixerPath + ".Sw.Mute",
                       ae => { Mixer_ChangedEvent("MuteE" + ae.Param); },
                        20,
                        1);
                    SubscribeParameter(
                        Param.AutoMix_Out.MixList_Q[i].MixerPath + ".Fader.Gain",
                         ae => { Mixer_ChangedEvent("GateE" + ae.Param); },
                        20,
                        1);
                    string parameterName = "Rx.Main." + Param.AutoMix_Out.MixList_Q[i].MixerPath + ".Sw.Main.SliderChange";
                    // One timer per parameter name, shared through TimerDictionary. The factory
                    // runs only when the name is missing, so an existing timer keeps its original
                    // handler and source. ConcurrentDictionary may run the factory more than once
                    // under contention.
                    DevOperate.Timer sliderTiem = AIApi.Mixer.TimerDictionary.GetOrAdd(parameterName, key =>
                    {
                        DevOperate.Timer newTimer = new DevOperate.Timer
                        {
                            Port = 25,
                            Time = 1000,
                            Enable = false
                        };
                        newTimer.CommandSource = AIClient.MixerApi;
                        newTimer.CommandRefreshEvent += SliderTiemMethod2;
                        newTimer.Enable = true;
                        AIClient.MixerApi.SendMuteQueryMessage("next2_" + parameterName, false);
                        // The slider parameter's own name is mapped to OutSwitchCommand.
                        newTimer.SubscribedParameters.AddOrUpdate(parameterName, oldValue => OutSwitchCommand, (mixerPath, oldValue) => OutSwitchCommand);
                        return newTimer;
                    });
                    // Keyed by entry Id. AddOrUpdate replaces the command for an Id already
                    // present, so repeated CreateData calls do not add duplicates.
                    sliderTiem.SubscribedParameters.AddOrUpdate(Param.AutoMix_Out.MixList_Q[i].Id, oldValue => AutoMix_OutMute_Command, (mixerPath, oldValue) => AutoMix_OutMute_Command);
                    // Called after the subscription set changes.
                    sliderTiem.ResetTimerEvents();
                    string parameterName2 = "Rx.Main." + Param.AutoMix_Out.GatedList_Q[i].MixerPath + ".Sw.Main.SliderChange";
                    DevOperate.Timer sliderTiem2 = AIApi.Mixer.TimerDictionary.GetOrAdd(parameterName2, key =>
                    {
                        DevOperate.Timer newTimer = new DevOperate.Timer
                        {
                            Port = 25,
                            Time = 1000,
                            Enable = false
                        };
                        newTimer.CommandSource = AIClient.MixerApi;
                        newTimer.CommandRefreshEvent += SliderTiemMethod2;
                        newTimer.Enable = true;
                        AIClient.MixerApi.SendMuteQueryMessage("next2_" + parameterName2, false);
                        newTimer.SubscribedParameters.AddOrUpdate(parameterName2, oldValue => OutSwitchCommand, (mixerPath, oldValue) => OutSwitchCommand);
                        return newTimer;
                    });
                    sliderTiem2.SubscribedParameters.AddOrUpdate(Param.AutoMix_Out.GatedList_Q[i].Id, oldValue => AutoMix_OutMute_Command, (mixerPath, oldValue) => AutoMix_OutMute_Command);
                    sliderTiem2.ResetTimerEvents();
                    // Skips the single-list branches below once both entries are handled.
                    continue;
                }
                // Reached only when the Mix list is shorter than the Gated list at this index.
                if (f1)
                {
                    ProParam proParam = new ProParam();
                    foreach (var kv in proParam.GetParams())
                    {
                        if (kv.Value.Contains("Mix"))
                        {
                            proParam.Model = kv.Key;
                            proParam.Display = kv.Value;
                        }
                    }
                    Param.AutoMix_Out.GatedList_Q[i].Model = AIApi.Mixer.GetParameterValue(
                        "Rx.Main.AEC.AutoMix.Gated_" + AutoMix_Out.GatedList_Q[i].MixerPath + ".Fader.Gain");
                    proParam.Model = Param.AutoMix_Out.GatedList_Q[i].Model;
                    Param.AutoMix_Out.GatedList_Q[i].Volume = decimal.Parse(proParam.Display);
                    foreach (var kv in proParam.GetParams())
                    {
                        if (kv.Key.Contains(Param.AutoMix_Out.GatedList_Q[i].Volume.ToString() + "."))
                        {
                            proParam.Model = kv.Key;
                            proParam.Display = kv.Value;
                        }
                    }
                    Param.AutoMix_Out.GatedList_Q[i].Volume_Model = proParam.Model;
                    Param.AutoMix_Out.GatedList_Q[i].Volume_Display = proParam.Display;
                    SubscribeParameter(
                        Param.AutoMix_Out.GatedList_Q[i].MixerPath + ".Sw.Mute",
                            ae => { Mixer_ChangedEvent("MuteC" + ae.Param); },
                        20,
                        1);
                    SubscribeParameter(
                        Param.AutoMix_Out.GatedList_Q[i].MixerPath + ".Fader.Gain",
                         ae => { Mixer_ChangedEvent("GateC" + ae.Param); },
                        20,
                        1);
                    string parameterName = "Rx.Main." + Param.AutoMix_Out.GatedList_Q[i].MixerPath + ".Sw.Main.SliderChange";
                    DevOperate.Timer sliderTiem = AIApi.Mixer.TimerDictionary.GetOrAdd(parameterName, key =>
                    {
                        DevOperate.Timer newTimer = new DevOperate.Timer
                        {
                            Port = 25,
                            Time = 1000,
                            Enable = false
                        };
                        newTimer.CommandSource = AIClient.MixerApi;
                        newTimer.CommandRefreshEvent += SliderTiemMethod2;
                        newTimer.Enable = true;
                        AIClient.MixerApi.SendMuteQueryMessage("next2_" + parameterName, false);
                        newTimer.SubscribedParameters.AddOrUpdate(parameterName, oldValue => OutSwitchCommand, (mixerPath, oldValue) => OutSwitchCommand);
                        return newTimer;
                    });
                    sliderTiem.SubscribedParameters.AddOrUpdate(Param.AutoMix_Out.GatedList_Q[i].Id, oldValue => AutoMix_OutMute_Command, (mixerPath, oldValue) => AutoMix_OutMute_Command);
                    sliderTiem.ResetTimerEvents();
                    continue;
                }
                // Reached only when the Gated list is shorter than the Mix list at this index.
                if (f2)
                {
                    ProParam proParam = new ProParam();
                    foreach (var kv in proParam.GetParams())
                    {
                        if (kv.Value.Contains("Mix"))
                        {
                            proParam.Model = kv.Key;
                            proParam.Display = kv.Value;
                        }
                    }
                    Param.AutoMix_Out.MixList_Q[i].Model = AIApi.Mixer.GetParameterValue(
                        "Rx.Main.AEC.AutoMix.Mix_" + AutoMix_Out.MixList_Q[i].MixerPath + ".Fader.Gain");
                    proParam.Model = Param.AutoMix_Out.MixList_Q[i].Model;
                    Param.AutoMix_Out.MixList_Q[i].Volume = decimal.Parse(proParam.Display);
                    foreach (var kv in proParam.GetParams())
                    {
                        if (kv.Key.Contains(Param.AutoMix_Out.MixList_Q[i].Volume.ToString() + "."))
                        {
                            proParam.Model = kv.Key;
                            proParam.Display = kv.Value;
                        }
                    }
                    Param.AutoMix_Out.MixList_Q[i].Volume_Model = proParam.Model;
                    Param.AutoMix_Out.MixList_Q[i].Volume_Display = proParam.Display;
                    SubscribeParameter(
                        Param.AutoMix_Out.MixList_Q[i].MixerPath + ".Sw.Mute",
                       ae => { Mixer_ChangedEvent("MuteE" + ae.Param); },
                        20,
                        1);
                    SubscribeParameter(
                        Param.AutoMix_Out.MixList_Q[i].MixerPath + ".Fader.Gain",
                       ae => { Mixer_ChangedEvent("GateE" + ae.Param); },
                        20,
                        1);
                    string parameterName = "Rx.Main." + Param.AutoMix_Out.MixList_Q[i].MixerPath + ".Sw.Main.SliderChange";
                    DevOperate.Timer sliderTiem = AIApi.Mixer.TimerDictionary.GetOrAdd(parameterName, key =>
                    {
                        DevOperate.Timer newTimer = new DevOperate.Timer
                        {
                            Port = 25,
                            Time = 1000,
                            Enable = false
                        };
                        newTimer.CommandSource = AIClient.MixerApi;
                        newTimer.CommandRefreshEvent += SliderTiemMethod2;
                        newTimer.Enable = true;
                        AIClient.MixerApi.SendMuteQueryMessage("next2_" + parameterName, false);
                        newTimer.SubscribedParameters.AddOrUpdate(parameterName, oldValue => OutSwitchCommand, (mixerPath, oldValue) => OutSwitchCommand);
                        return newTimer;
                    });
                    sliderTiem.SubscribedParameters.AddOrUpdate(Param.AutoMix_Out.MixList_Q[i].Id, oldValue => AutoMix_OutMute_Command, (mixerPath, oldValue) => AutoMix_OutMute_Command);
                    sliderTiem.ResetTimerEvents();
                }
            }
        }

        private void Mixer_ChangedEvent(string channel)
        {
            switch (channel)
            {
                case "MuteE.Sw.Mute":
                    // Needs at least one entry in AutoMixMixerList. It flips Mute, then sends OFF
                    // when Mute is true and ON when Mute is false.
                    Param.AutoMix_Out.AutoMixMixerList[0].Mute = !Param.AutoMix_Out.AutoMixMixerList[0].Mute;
                    AIClient.MixerApi.SendMessage($"set {Param.AutoMix_Out.AutoMixMixerList[0].MixerPath}.Sw.Mute={(Param.AutoMix_Out.AutoMixMixerList[0].Mute ? "OFF" : "ON")}");
                    break;

                default:
                    break;
            }
        }

        private void SliderTiemMethod2(object sender, ElapsedEventArgs e)
        {
            // Runs every action in CommandAction on each tick, with no comparison against earlier
            // replies.
            if (sender is DevOperate.Timer timer)
            {
                if (timer.CommandAction != null)
                {
                    foreach (var action in timer.CommandAction)
                    {
                        action();
                    }
                }
            }
        }

        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            if (sender is DevOperate.Timer timer)
            {
                if (timer.CommandSource is HTTPCommand CommandSource)
                {
                    if (CommandSource.Port == timer.Port)
                    {
                        // Records the time of this poll under the timer Id.
                        CommandSource.parameterDictionary.AddOrUpdate(timer.Id, DateTime.Now, (key, oldValue) => DateTime.Now);
                        var dps = CommandSource.SendMuteQueryMessage($"next2_{timer.Id}", false);
                        // Actions run only when the reply equals the reply stored on the previous
                        // tick. The new reply is then stored for the next comparison.
                        if (dps[$"next2_{timer.Id}"].ToString() == timer.CommandDeduplication && timer.CommandAction != null)
                        {
                            foreach (var action in timer.CommandAction)
                            {
                                action();
                            }
                        }
                        timer.CommandDeduplication = dps[$"next2_{timer.Id}"].ToString();
                    }
                }
            }
        }


        private void SliderChangeMethod(string channel)
        {
        }

        /// <summary>
        /// 连接
        /// </summary>
        private void ExecuteOutSwitchCommand()
        {
            // Acts only on a connected HTTPCommand and otherwise does nothing. Index 0 must exist
            // in both GatedList_Q and MixList_Q.
            if (AIClient.MixerApi is HTTPCommand MixerCommand)
            {
                if (MixerCommand.Connected)
                {
                    // Sends OFF when Mute is true and ON when Mute is false, for both the gated
                    // and mix entries.
                    MixerCommand.SetParameterValue(Param.AutoMix_Out.GatedList_Q[0].MixerPath + ".Sw.Mute", Param.AutoMix_Out.GatedList_Q[0].Mute ? "OFF" : "ON");
                    MixerCommand.SetParameterValue(Param.AutoMix_Out.MixList_Q[0].MixerPath + ".Sw.Mute", Param.AutoMix_Out.MixList_Q[0].Mute ? "OFF" : "ON");
                }
            }
        }

        /// <summary>
        /// AutoMixOut静音
        /// </summary>
        /// <param name="proMixer"></param>
        private void ExecuteAutoMix_OutMute_Command(ProMixer proMixer)
        {
        }

        /// <summary>
        /// 重置AutoMixOut
        /// </summary>
        private void ExecuteResetAutoMix_Out()
        {
            // All reset values come from Reset_Parameter, and nothing is sent to the device here.
            Param.AutoMix_Out.Reset_Parameter();
        }

        /// <summary>
        /// AutoMix_In开关
        /// </summary>
        /// <param name="proAutoMix_In_Set"></param>
        private void ExecuteAutoMix_In_Btn_Command(ProAutoMix_In_Set proAutoMix_In_Set)
        {
            // Sends the SW.ON value when Mute is true and SW.OFF when Mute is false.
            AIApi.Mixer.SetParameterValue($"Rx.Main.{proAutoMix_In_Set.Name}.Sw.Mute", proAutoMix_In_Set.Mute ? "MicAENS.Operation.AutoMix.SW.ON" : "MicAENS.Operation.AutoMix.SW.OFF");
        }
    }
}
