using DevOperate;
using Calvonia.Commom;
using Calvonia.Modules.Models.FunctionModule;
using Prism.Commands;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Calvonia.Modules.ViewModels
{
    public class AECViewModel:FunctionViewModelBase
    {

        #region Property


        public ObservableCollection<AECModel> Aec_In_List { get; set; } = new ObservableCollection<AECModel>();
        public ObservableCollection<AECModel> Aec_Remote_List { get; set; } = new ObservableCollection<AECModel>();

        public ObservableCollection<AECModel> Aec_Out_List { get; set; } = new ObservableCollection<AECModel>();



        /// <summary>
        /// The setter is empty, so bindings can write to this property without effect; the value
        /// always comes from the device proxy.
        /// </summary>
        public ProAEC_Channel_Set AEC_AutoMix { get { return Dp.Mix_AutoMix_SwitchProxy; } set { } }
        /// <summary>
        /// Casts the level proxy to ProAEC_Channel_Set to reach its AEC_Level_Set; the cast throws
        /// if the proxy holds another type.
        /// </summary>
        public ProAEC_Level_Set Level_Set { get { return ((ProAEC_Channel_Set)Dp.Mix_AutoMix_LevelProxy).AEC_Level_Set; } set { } }


        public DelegateCommand AutoMixClick { get; private set; }
        public DelegateCommand AECLevelSelectionChanged { get; private set; }

        public DelegateCommand<ProAEC_Channel_Set> InputClick { get; private set; }

        public DelegateCommand<ProMixer> OutClick { get; private set; }
        public DelegateCommand<ProAEC_Channel_Set> RemoteClick { get; private set; }
        #endregion

        #region Method
        public override void CreateData()
        {
            // Every handler added here is removed in Dispose, so the two lists must be kept in
            // step or the view model stays referenced by Dp after disposal.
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
            // These commands are assigned after the region, yet they are still created in
            // CreateData, so they are null until it runs.
            AI_ANC_Click = new DelegateCommand(ExecuteAI_ANC_Click);
            AI_AEC_Click = new DelegateCommand(ExecuteAI_AEC_Click);
            AI_AGC_Click = new DelegateCommand(ExecuteAI_AGC_Click);


        }

        /// <summary>
        /// Only a mute change on the mixer path currently selected triggers a refresh; changes on
        /// other paths are ignored.
        /// </summary>
        private void Mixer_MuteChangedEvent(Mixer obj)
        {
            if (obj.Id.ToString() == Dp.Mix_PathSelected)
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
            // Handlers are detached before Disconnect so that no event arrives while the base is
            // tearing down.
            base.Disconnect();
        }
        /// <summary>
        /// Refreshes only when the changed channel string matches the selected path; the comparison
        /// is an exact, case-sensitive string match.
        /// </summary>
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
        /// Unlike the other handlers, this one does not filter by channel; any path change triggers
        /// a full Sync.
        /// </summary>
        private void Set_PathChangedEvent(string channel)
        {
            dm.Sync();

        }
        #region Method
        /// <summary>
        /// Mixer的automix实体类的变化事件
        /// </summary>
        /// <param name="obj"></param>
        private void Mixer_AutoPropertyChangedEvent(string obj)
        {
        }

        #endregion
        #region ExecuteCommand
        private void ExecuteAutoMixClick()
        {
        }

        private void ExecuteAECLevelSelectionChanged()
        {
        }
        private void ExecuteOutClick(ProMixer mixer)
        {
        }
        private void ExecuteInputClick(ProAEC_Channel_Set anc)
        {
        }

        private void ExecuteRemoteClick(ProAEC_Channel_Set anc)
        {
        }
        #endregion
        #endregion

        #region  AI降噪相关

        /// <summary>
        /// Read-only through the _AFC proxy; assignments from the view are dropped by the empty
        /// setter.
        /// </summary>
        public ProAI_AFCANS AI_ANS { get { return _AFC.AFC_Ans_AI_Proxy; } set { } }

        public ProAI_AFCANS AI_AEC { get { return _AFC.AFC_AEC_AI_Proxy; } set { } }

        public DelegateCommand AI_AEC_Click { get; private set; }

        public DelegateCommand AI_ANC_Click { get; private set; }

        public bool EnableAIBtn { get; set; } = true;

        /// <summary>
        /// Unlike AI_ANS and AI_AEC, this is a plain auto-property with no backing proxy, so it
        /// stays null unless assigned.
        /// </summary>
        public ProAI_AFCANS AI_AGC { get; set; }

        public DelegateCommand AI_AGC_Click { get; private set; }
        private void ExecuteAI_ANC_Click()
        {

        }
        private void ExecuteAI_AEC_Click()
        {

        }
        private void ExecuteAI_AGC_Click()
        {

        }
        #endregion
    }
}
