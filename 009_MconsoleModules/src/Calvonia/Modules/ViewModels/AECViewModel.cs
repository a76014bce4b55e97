/*
 * Backs the AEC panel of the selected device. It fills the input and output lists once from the
 * device's AEC channels and AEC mixers and reads the automix, level and AI blocks through
 * device-side proxies. View commands send those blocks to the device with a function code, and
 * some first flip a byte flag. Device events for the selected mix path, or any path change, call
 * RefreshView, and an automix change raises a change notice for AEC_AutoMix. CreateData adds five
 * device handlers that only Dispose removes, so each open panel must be disposed when it closes.
 */
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calvonia.Modules.ViewModels
{
    public class AECViewModel:FunctionViewModelBase
    {

        #region Property


        /// <summary>
        /// Filled only in CreateData, with one entry per key of the device's AEC channel set; no
        /// handler here rebuilds it.
        /// </summary>
        public ObservableCollection<AECModel> Aec_In_List { get; set; } = new ObservableCollection<AECModel>();
        public ObservableCollection<AECModel> Aec_Remote_List { get; set; } = new ObservableCollection<AECModel>();

        public ObservableCollection<AECModel> Aec_Out_List { get; set; } = new ObservableCollection<AECModel>();



        /// <summary>
        /// The empty setter ignores any value a binding writes back; each read returns whatever the
        /// switch proxy holds at that moment.
        /// </summary>
        public ProAEC_Channel_Set AEC_AutoMix { get { return Dp.Mix_AutoMix_SwitchProxy; } set { } }
        /// <summary>
        /// The device's AEC detection level block, read through the level proxy.
        /// </summary>
        public ProAEC_Level_Set Level_Set { get { return Dp.Mix_AutoMix_LevelProxy; } set { } }


        public DelegateCommand AutoMixClick { get; private set; }
        public DelegateCommand AECLevelSelectionChanged { get; private set; }

        public DelegateCommand<ProAEC_Channel_Set> InputClick { get; private set; }

        public DelegateCommand<ProMixer> OutClick { get; private set; }
        public DelegateCommand<ProAEC_Channel_Set> RemoteClick { get; private set; }
        #endregion

        /// <summary>The panel works on the device selected when it opens.</summary>
        public AECViewModel()
        {
            CreateData();
        }

        #region Method
        /// <summary>
        /// Runs once from the constructor. It both subscribes and fills the lists, so a second call
        /// would attach every handler twice and add every entry again.
        /// </summary>
        public override void CreateData()
        {
            // Each handler added here is removed in Dispose. Until then the event source holds a
            // reference to this panel.
            Dp.Mixer_AutoPropertyChangedEvent += Mixer_AutoPropertyChangedEvent;
            Dp.Set__AEC_Channel_Set_PathChangedEvent += Set__AEC_Channel_Set_PathChangedEvent;
            Dp.Set__AEC_Remote_Channel_Set_PathChangedEvent += Set__AEC_Remote_Channel_Set_PathChangedEvent;
            Dp.Set_PathChangedEvent += Set_PathChangedEvent;
            Dp.Mixer_MuteChangedEvent += Mixer_MuteChangedEvent;
            #region  命令的初始化
            AutoMixClick = new DelegateCommand(ExecuteAutoMixClick);

            AECLevelSelectionChanged = new DelegateCommand(ExecuteAECLevelSelectionChanged);

            InputClick = new DelegateCommand<ProAEC_Channel_Set>(ExecuteInputClick);

            OutClick = new DelegateCommand<ProMixer>(ExecuteOutClick);
            RemoteClick = new DelegateCommand<ProAEC_Channel_Set>(ExecuteRemoteClick);
            #endregion
            AI_ANC_Click = new DelegateCommand(ExecuteAI_ANC_Click);
            AI_AEC_Click = new DelegateCommand(ExecuteAI_AEC_Click);
            AI_AGC_Click = new DelegateCommand(ExecuteAI_AGC_Click);

            // The device's AEC channels as inputs, its AEC mixers as outputs, each under its channel.
            foreach (var item in CurMess?.AEC_Channel_Set ?? new())
                Aec_In_List.Add(new AECModel { Channal = item.Key, AEC_Channel_Set = item.Value, Chanel_Name = CurMess.In_ChannelNames?.GetValueOrDefault(item.Key) });
            // Both loops fall back to an empty collection when CurMess or its dictionary is null,
            // so the CurMess reads inside a loop body only run when CurMess exists. A key missing
            // from the name map leaves the name at its default.
            foreach (var item in CurMess?.AEC_MixerList ?? new())
                Aec_Out_List.Add(new AECModel { Channal = item.Key, Mixer = item.Value, Chanel_Name = CurMess.Out_ChannelNames?.GetValueOrDefault(item.Key) });
        }

        private void Mixer_MuteChangedEvent(Mixer obj)
        {
            // Mute changes on any other channel than the selected mix path are ignored.
            if (obj.Channal == Dp.Mix_PathSelected)
            {
                RefreshView();
            }
        }

        public override void Dispose()
        {
            Dp.Mixer_AutoPropertyChangedEvent -= Mixer_AutoPropertyChangedEvent;
            Dp.Set__AEC_Channel_Set_PathChangedEvent -= Set__AEC_Channel_Set_PathChangedEvent;
            Dp.Set__AEC_Remote_Channel_Set_PathChangedEvent -= Set__AEC_Remote_Channel_Set_PathChangedEvent;
            Dp.Set_PathChangedEvent -= Set_PathChangedEvent;
            Dp.Mixer_MuteChangedEvent -= Mixer_MuteChangedEvent;
            // The handlers are removed first, so no device event reaches the panel while the base
            // class disconnects.
            base.Disconnect();
        }
        private void Set__AEC_Channel_Set_PathChangedEvent(string channel)
        {
            if(channel==Dp.Mix_PathSelected)
            {
                RefreshView();
            }
        }
        private void Set__AEC_Remote_Channel_Set_PathChangedEvent(string channel)
        {
            if (channel == Dp.Mix_PathSelected)
            {
                RefreshView();
            }
        }
        /// <summary>
        /// Unlike the other handlers, this one does not filter by channel; any path change reads
        /// the whole panel again.
        /// </summary>
        private void Set_PathChangedEvent(string channel)
        {
            RefreshView();

        }
        #region Method
        /// <summary>
        /// Mixer的automix实体类的变化事件
        /// </summary>
        /// <param name="obj"></param>
        private void Mixer_AutoPropertyChangedEvent(string obj)
        {
            // The changed key is not checked; any automix change re-reads the whole AEC_AutoMix
            // block.
            RaisePropertyChanged(nameof(AEC_AutoMix));
        }

        #endregion
        #region ExecuteCommand
        private void ExecuteAutoMixClick()
        {
            // Automix, input and remote clicks all go out with the same FUN_AEC_CHANNEL_SET code;
            // only the block differs.
            Send(AEC_AutoMix, CFunIndex.FUN_AEC_CHANNEL_SET);
        }

        private void ExecuteAECLevelSelectionChanged()
        {
            Send(Level_Set, CFunIndex.FUN_AEC_LEVEL_SET);
        }
        /// <summary>Switches the output mixer's mute and sends it.</summary>
        private void ExecuteOutClick(ProMixer mixer)
        {
            if (mixer?.Mixer == null) return;
            // Any nonzero value counts as muted. For example 0 becomes 1, and 1 or 2 becomes 0, so
            // the sent block already carries the new state.
            mixer.Mixer.Mute = (byte)(mixer.Mixer.Mute == 0 ? 1 : 0);
            Send(mixer, CFunIndex.FUN_MIXER_SET);
            // This runs after the send, with the mixer's updated Mute value.
            Dp.MuteChanged(mixer.Mixer);
        }
        private void ExecuteInputClick(ProAEC_Channel_Set anc)
        {
            Send(anc, CFunIndex.FUN_AEC_CHANNEL_SET);
        }

        private void ExecuteRemoteClick(ProAEC_Channel_Set anc)
        {
            Send(anc, CFunIndex.FUN_AEC_CHANNEL_SET);
        }

        /// <summary>Sends a block the view has set to the panel's device.</summary>
        private void Send(object block, CFunIndex fun)
        {
            // A null block sends nothing. When no DevOperateRelevantMethod instance exists, the
            // call is skipped as well.
            if (block != null)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, block, fun);
        }

        /// <summary>Switches an AI block on or off and sends it.</summary>
        private void SwitchAI(ProAI_AFCANS ai)
        {
            if (ai?.AI_AFCANS == null) return;
            // The flip works as Mute does: 0 becomes 1 and any other value becomes 0. RefreshView
            // runs only after the block is sent.
            ai.AI_AFCANS.OnOff = (byte)(ai.AI_AFCANS.OnOff == 0 ? 1 : 0);
            Send(ai, CFunIndex.FUN_AI_SET);
            RefreshView();
        }
        #endregion
        #endregion

        #region  AI降噪相关

        /// <summary>
        /// AI_ANS and AI_AEC come from the _AFC proxies, while AI_AGC reads CurMess directly and is
        /// null when no device message is present.
        /// </summary>
        public ProAI_AFCANS AI_ANS { get { return _AFC.AFC_Ans_AI_Proxy; } set { } }

        public ProAI_AFCANS AI_AEC { get { return _AFC.AFC_AEC_AI_Proxy; } set { } }

        public DelegateCommand AI_AEC_Click { get; private set; }

        public DelegateCommand AI_ANC_Click { get; private set; }

        /// <summary>
        /// A plain property with no change notification: setting it later does not update the view
        /// by itself.
        /// </summary>
        public bool EnableAIBtn { get; set; } = true;

        /// <summary>
        /// The device's AI gain block of the AEC, read as AI_ANS and AI_AEC are.
        /// </summary>
        public ProAI_AFCANS AI_AGC { get { return CurMess?.AI_AGC_AEC; } set { } }

        public DelegateCommand AI_AGC_Click { get; private set; }
        private void ExecuteAI_ANC_Click()
        {
            SwitchAI(AI_ANS);
        }
        private void ExecuteAI_AEC_Click()
        {
            SwitchAI(AI_AEC);
        }
        private void ExecuteAI_AGC_Click()
        {
            SwitchAI(AI_AGC);
        }
        #endregion
    }
}
