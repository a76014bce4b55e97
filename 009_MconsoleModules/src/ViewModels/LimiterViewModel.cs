/*
 * Drives a speaker limiter panel. It builds one LimiterModel per channel from the current device's
 * clip list and keeps one channel selected, either from the list, from the device's channel
 * selection or from the panel key. Picking a channel loads that channel's threshold and release
 * into the attack and release fields and works out the threshold range. The range comes from the
 * amplifier's voltage ceiling for the channel's output mode and load, less the amplifier gain.
 * Edits from the Attack/Release properties or from the chart's point write into the channel's
 * PeakDrc block, clamp it and send the whole block to the device. The bypass command does the same
 * with the channel's bypass block.
 */
using DevOperat;
using DevOperate;
using Mconsole.Commom.Models;
using Mconsole.Modules.Common;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    //Speaker Limiter
    public class LimiterViewModel : FunctionViewModelBase
    {
        /// <summary>Pins of the limiter chart (and suffixes of their setting keys): threshold, attack, release.</summary>
        public const int thrd_num = 1, atk_num = 2, rel_num = 3;

        /// <summary>The panel of the given key ("Limiter" + channel key); the title brush colours the view only.</summary>
        public LimiterViewModel(string key, Brush titlebrush) : this(key) { }

        public LimiterViewModel(string key)
        {
            // Key has to be set before CreateData, because CreateData matches the panel key
            // against "Limiter" + channel to choose the first selection.
            Key = key;
            BypassCommand = new DelegateCommand<LimiterModel>(Bypass_Click);
            CreateData();
        }

        /// <summary>
        /// Despite its name, attack holds the threshold (the chart's X) and release holds the
        /// release time (the chart's Y). Both are written to the device only through
        /// SliderChangeMethod.
        /// </summary>
        private int attack, release;
        /// <summary>The chart's pin last committed.</summary>
        public int Thrd { get; set; }
        /// <summary>X of the chart's point: the selected channel's threshold (dB), sent to the device.</summary>
        public int Attack { get => attack; set { attack = value; SliderChangeMethod(SelectModel?.Channal); } }
        /// <summary>Y of the chart's point: the selected channel's release time, sent to the device.</summary>
        public int Release { get => release; set { release = value; SliderChangeMethod(SelectModel?.Channal); } }
        /// <summary>
        /// These aliases read the backing fields, but they write through Attack and Release, so a
        /// write here also sends the block to the device.
        /// </summary>
        public int ChangeAttack { get => attack; set => Attack = value; }
        public int ChangeRelease { get => release; set => Release = value; }

        /// <summary>Amplifier generation of the device, which picks the amplifier panels shown.</summary>
        public AMPVersion AMPVersion { get; set; }

        #region Properties

        public PointCollection Points
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public ObservableCollection<LimiterModel> LimiterList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        private LimiterModel selectModel;
        /// <summary>The channel picked in the list: picking one selects it as the device's channel selection does.</summary>
        public LimiterModel SelectModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => selectModel;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SelectChangeEvent(value);
        }

        public ChanAMPInfo SelectChannelAMPInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The empty setters in this and the other visibility properties let two-way bindings write
        /// without effect. The getters always recompute from AMPVersion or the control tags.
        /// </summary>
        public bool ChannelAMPVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True for LP2V2 and every later version, so this is the only amplifier panel that
                // stays visible above the LP2V2 range. Both this and the other version checks read
                // AMPVersion on every get, so it must be set before the view binds.
                return AMPVersion >= AMPVersion.LP2V2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// AMPVersion defaults to LP2 when it is never assigned, so this panel shows by default.
        /// </summary>
        public bool AMPVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AMPVersion == AMPVersion.LP2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool OutPutModelVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AMPVersion.LP2 <= AMPVersion && AMPVersion <= AMPVersion.LP2V2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double TickFrequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string ChannelName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Visible only while that control tag holds "0". The tag is read on each get, so a later
        /// change to the tag shows after the view re-reads the property.
        /// </summary>
        public bool ChannelAMPVisible_Web
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ModuleTagUtil.ControlTag[23] == "0";
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool DeviceVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ModuleTagUtil.ControlTag[24] == "0";
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public DelegateCommand<LimiterModel> BypassCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public ObservableCollection<ComboxItemLangStr> Vtypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public DelegateCommand UnitChangedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public DelegateCommand AMPCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public DelegateCommand<string> ChannelAMPSelCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public ObservableCollection<ChanAMPInfo> ChannelAMPList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public DelegateCommand<string> ValueChangeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public AMPTempLimit Dev_Gain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteValueChangeCommand(string key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnitChanged()
        {
        }
        #region Private Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CreateData()
        {
            // With no current device or no clip list, the list is empty. The SelectChangeEvent
            // call below then gets null and leaves no channel selected. Each entry keeps the
            // device's own PeakDrc block, so edits change that block directly.
            LimiterList = new ObservableCollection<LimiterModel>((CurMess?.ClipList ?? new()).Select(item =>
                new LimiterModel { Channal = item.Key, PeakDrcValue = item.Value }));
            // For example, key "LimiterB" selects the model whose channel is "B". If no channel
            // matches, the first model is taken.
            SelectChangeEvent(LimiterList.FirstOrDefault(item => Key == "Limiter" + item.Channal) ?? LimiterList.FirstOrDefault());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PeakDrc_ThrdChangedEvent(string channel)
        {
            // The model is looked up by channel name, so a null or unknown channel does nothing
            // and sends nothing.
            LimiterModel model = LimiterList?.FirstOrDefault(item => item.Channal == channel);
            if (model == null) return;
            PeakDrc drc = model.PeakDrcValue.PeakDrc;
            // The threshold is clamped to the range from SetLimitThrdMaximun. For example, 12 with
            // a range of -40..10 becomes 10 before it is sent.
            drc.Thrd = LimitValueCheck(drc.Thrd, model.MaxThreshold, model.MinThreshold);
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, model.PeakDrcValue, CFunIndex.FUN_LIMITER_SET);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float GetAmpGainOffset(string channel)
        {
            // The channel's amplifier gain (dB) lies between the limiter and the amplifier's output;
            // without a per-channel entry the device's gain counts.
            if (CurMess?.ChannelAMPParamList != null && CurMess.ChannelAMPParamList.TryGetValue(channel, out ProChanAMPInfo info) && info.AMPInfo != null)
                return info.AMPInfo.AMPGain;
            // With no per-channel amplifier entry, this falls back to the device gain's upper
            // limit, and to 0 when there is no device gain either. In that case the ceiling alone
            // sets the maximum threshold.
            return CurMess?.Dev_Gain?.UpperLimit ?? 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkModeChanged(WorkMode mode)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OutModeChanged(AMPOutMode mode)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WorkModeChangedForSetImpdanceList(WorkMode mode)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void DevSelectChannelEvent(string channel)
        {
            // A channel the list does not hold gives null, and SelectChangeEvent ignores null, so
            // the current selection stays.
            SelectChangeEvent(LimiterList?.FirstOrDefault(item => item.Channal == channel));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectChangeEvent(LimiterModel data)
        {
            if (data == null) return;
            // The backing field is set before SetLimitThrdMaximun runs, because that method reads
            // SelectModel.
            selectModel = data;
            ChannelName = data.Channal;
            // The output mode is looked up only while the model has none. It stays null when the
            // device lists none for the channel, and GetOutMode then falls back to the work mode.
            data.AMPOutMode ??= CurMess?.AMPOutModeList?.GetValueOrDefault(data.Channal);
            SetLimitThrdMaximun();
            // The fields are written directly, not through the properties, so loading a selection
            // does not send the block back to the device. The casts cut toward zero: a threshold
            // of -3.7 loads as -3.
            attack = (int)data.PeakDrcValue.PeakDrc.Thrd;
            release = (int)data.PeakDrcValue.PeakDrc.Release;
            RefreshView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTickFrequency()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SliderChangeMethod(string channel)
        {
            LimiterModel model = LimiterList?.FirstOrDefault(item => item.Channal == channel);
            if (model == null) return;
            PeakDrc drc = model.PeakDrcValue.PeakDrc;
            // The threshold goes in unclamped here. PeakDrc_ThrdChangedEvent clamps it to the
            // model's range and then sends the block.
            drc.Thrd = attack;
            // The release time is clamped to the block's own limits, not the model's, before the
            // cast to uint.
            drc.Release = (uint)LimitValueCheck(release, drc.MaxRelease, drc.MinRelease);
            PeakDrc_ThrdChangedEvent(channel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Bypass_Click(LimiterModel SelectModel)
        {
            if (SelectModel == null) return;
            // The channel's bypass block is looked up when it is first switched.
            SelectModel.BypassValue ??= CurMess?.ClipBypassList?.GetValueOrDefault(SelectModel.Channal);
            if (SelectModel.BypassValue == null) return;
            // Any non-zero value counts as bypassed and switches to 0, and 0 switches to 1. For
            // example, 1 becomes 0 and 2 also becomes 0.
            SelectModel.BypassValue.Bypass.BpValue = SelectModel.BypassValue.Bypass.BpValue == 0 ? 1u : 0u;
            // The bypass block is sent on its own, so the limiter's threshold and release are not
            // resent.
            BypassChangeMethod(SelectModel.Channal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Reset_Chart(ProPeakDrc data)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Reset_Chart(LimiterModel model)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Chart_PointMoved(int idx, Point pos, bool update)
        {
            // One move, one frame: the block holds both threshold and release.
            Thrd = idx;
            // The backing fields are written, not Attack and Release, because each property setter
            // would send a frame of its own.
            attack = (int)pos.X;
            release = (int)pos.Y;
            SliderChangeMethod(SelectModel?.Channal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float LimitValueCheck(float value, float max, float min)
        {
            // If max is below min, max wins for values above it and min for values below it.
            // Inside both bounds the value passes unchanged.
            return value > max ? max : value < min ? min : value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RmsDrcChangeMethod(string key, RmsDrcModel data)
        {
        }

        /// <summary>The channel's bypass block goes to the device in the limiter's set frame.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BypassChangeMethod(string channal)
        {
            // Nothing is sent while the channel has no bypass block yet; Bypass_Click fills it on
            // first use.
            ProBypass bypass = LimiterList?.FirstOrDefault(item => item.Channal == channal)?.BypassValue;
            if (bypass != null)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, bypass, CFunIndex.FUN_LIMITER_SET);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dev_Gain_ChangedEvent(float obj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetAMPState()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLimitThrdMaximun()
        {
            // The highest threshold is the level (dBu) at which the amplifier reaches its voltage
            // ceiling for the channel's load, less the amplifier's gain; the lowest is the block's own.
            if (SelectModel == null) return;
            PeakDrc drc = SelectModel.PeakDrcValue.PeakDrc;
            // The load is looked up by the model's position in the list as a string (the third
            // model uses "2"). Once found, it is kept on the model and not looked up again.
            SelectModel.Impedance ??= CurMess?.AMPImpedance?.ItemsDict.GetValueOrDefault(LimiterList.IndexOf(SelectModel).ToString());
            // Without a load the impedance counts as 0, which only finds a ceiling if the device
            // lists one for 0.
            float maxV = GetMaxV(SelectModel.Impedance?.Value ?? 0f);
            SelectModel.MinThreshold = drc.MinThreshold;
            // The ceiling is turned to dBu against 0.775 V, then the amplifier gain is taken off.
            // For example, a 77.5 V ceiling gives 20·log10(100) = 40 dBu, and a 26 dB gain leaves
            // a maximum threshold of 14. Without a ceiling, the block's own maximum is used.
            SelectModel.MaxThreshold = maxV > 0 ? (float)(20 * Math.Log10(maxV / 0.775)) - GetAmpGainOffset(SelectModel.Channal) : drc.MaxThreshold;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetImpandanceMinValue()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImpdanceList()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Enum_MaxUIType GetOutMode(ProAMPOutMode OutMode, WorkModeModel WorkMode)
        {
            // The amplifier's output mode names its load (normal, bridge, parallel); without one the
            // channel's work mode does.
            uint mode = OutMode?.Mode?.Mode ?? WorkMode?.WorkMode?.Mode ?? 0;
            // The output mode wins over the work mode, and 0 is used if neither is present. A mode
            // value that is not a member of Enum_MaxUIType falls back to Normal.
            return Enum.IsDefined(typeof(Enum_MaxUIType), (int)mode) ? (Enum_MaxUIType)mode : Enum_MaxUIType.Normal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float GetMaxV(float Impedance)
        {
            // The device's voltage ceiling for the selected channel's output mode and this load.
            byte mode = (byte)GetOutMode(SelectModel?.AMPOutMode, SelectModel?.WorkModeJob);
            // The entry must match both the mode byte and the impedance exactly, since the
            // impedance is compared as a float with ==. No match gives a ceiling of 0, which
            // SetLimitThrdMaximun reads as "use the block's maximum".
            AMP_V_I_P_Upper upper = CurMess?.AMP_V_I_P_Upper?.FirstOrDefault(item => item.OutMode == mode && item.Impedance == Impedance);
            return upper?.Voltage_Upper ?? 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChannelSelectChangedAction(string key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChannelAMPInfoChangedAction(string key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AMPInfo_Action()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChannelAMPSel_Action(string key)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChannelAMPSelChangeAction(string channel)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChannelAMPInfo()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChannelAMPInfo(string channel)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChannalAMPUpdateSource(string guid)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CHannealAMPUpdateAMPName()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LanguageSwitching(string Lang)
        {
        }

        #endregion
    }

    /// <summary>Amplifier generations, in release order (the panel compares them).</summary>
    public enum AMPVersion
    {
        /// <summary>
        /// LP2 is 0 and LP2V2 is 1. The visibility checks compare these values, so a later
        /// generation placed after LP2V2 would show only the channel amplifier panel.
        /// </summary>
        LP2,
        LP2V2
    }
}
