/*
 * Builds an ANC panel's view state from the current device message, CurMess: three row lists for
 * input, output and reference channels, plus the auto-mix, level and AI blocks taken straight from
 * that message. CreateData also subscribes to the Dp events. Selection-change events update the
 * rows' IsEnabled from the device blocks, and path or mute events refresh the whole view. Each
 * command edits or passes a block, and Send then sends it with a function index to CurDevRel.
 */
namespace Mconsole.Modules.ViewModels
{
    using Calvonia.Modules.Models.FunctionModule;
    using DevOperate;
    using Mconsole.Services;
    using Prism.Commands;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// 自动麦克风混音类的视图模型
    /// </summary>
    public class ANCViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// 输入通道
        /// </summary>
        public ObservableCollection<ANCModel> Anc_In_List { get; set; }

        /// <summary>
        /// 输出通道
        /// </summary>
        public ObservableCollection<ANCModel> Anc_Out_List { get; set; }

        /// <summary>
        /// 参考信号
        /// </summary>
        public ObservableCollection<ANCModel> AFC_REF_List { get; set; }

        /// <summary>
        /// 自动Mix Set
        /// </summary>
        public ProANC_Channel_Set ANC_AutoMix { get; set; }

        /// <summary>
        /// AEC ANC Level设置
        /// </summary>
        public ProAEC_Level_Set Level_Set { get; set; }

        /// <summary>
        /// AI noise-suppression block from CurMess.AI_ANS_ANC. It is sent with FUN_AI_SET by both
        /// ExecuteAI_ANC_Click and ExecuteAIANCSelectionChanged. As a plain auto-property it raises
        /// no change notification when CreateData reassigns it.
        /// </summary>
        public ProAI_AFCANS aI_ANS { get; set; }

        /// <summary>
        /// 自动混音
        /// </summary>
        public DelegateCommand AutoMixClick { get; }

        public DelegateCommand AI_ANC_Click { get; }

        public DelegateCommand ANCLevelSelectionChanged { get; }

        public DelegateCommand AIANCSelectionChanged { get; }

        /// <summary>
        /// 输入部分
        /// </summary>
        public DelegateCommand<ProANC_Channel_Set> InputClick { get; }

        /// <summary>
        /// 输出部分
        /// </summary>
        public DelegateCommand<ProMixer> OutClick { get; }

        /// <summary>
        /// 输入参考
        /// </summary>
        public DelegateCommand<ProANC_Channel_Set> REFClick { get; }

        /// <summary>
        /// Starts as an empty block. CreateData then replaces it with CurMess.AI_AFC, which is null
        /// when CurMess is null.
        /// </summary>
        private ProAI_AFCANS m_ProAI_AFC = new ProAI_AFCANS();

        /// <summary>
        /// Uses SetProperty, so the view rebinds when CreateData swaps in the device's AFC block.
        /// </summary>
        public ProAI_AFCANS aI_AFC
        {
            get
            {
                return m_ProAI_AFC;
            }
            set
            {
                SetProperty(ref m_ProAI_AFC, value);
            }
        }

        /// <summary>
        /// AI_REF
        /// </summary>
        public DelegateCommand AI_AFC_Click { get; }

        public DelegateCommand AIAFCSelectionChanged { get; }
        /// <summary>
        /// Starts true, and no code shown here changes it.
        /// </summary>
        private bool m_Enable_REF = true;

        public bool EnableREF
        {
            get
            {
                return m_Enable_REF;
            }
            set
            {
                SetProperty(ref m_Enable_REF, value);
            }
        }

        /// <summary>
        /// Backing block for the AGC toggle. CreateData overwrites it with CurMess.AI_AGC_ANC.
        /// </summary>
        private ProAI_AFCANS m_ProAI_AGC = new ProAI_AFCANS();

        public ProAI_AFCANS AI_AGC
        {
            get
            {
                return m_ProAI_AGC;
            }
            set
            {
                SetProperty(ref m_ProAI_AGC, value);
            }
        }

        public DelegateCommand AI_AGC_Click { get; }

        /// <summary>
        /// Every command is built before CreateData runs, so bindings find them as soon as the data
        /// exists.
        /// </summary>
        public ANCViewModel()
        {
            AutoMixClick = new DelegateCommand(ExecuteAutoMixClick);
            AI_ANC_Click = new DelegateCommand(ExecuteAI_ANC_Click);
            ANCLevelSelectionChanged = new DelegateCommand(ExecuteANCLevelSelectionChanged);
            AIANCSelectionChanged = new DelegateCommand(ExecuteAIANCSelectionChanged);
            InputClick = new DelegateCommand<ProANC_Channel_Set>(ExecuteInputClick);
            OutClick = new DelegateCommand<ProMixer>(ExecuteOutClick);
            REFClick = new DelegateCommand<ProANC_Channel_Set>(REFClickClick);
            AI_AFC_Click = new DelegateCommand(ExecuteAI_AFC_Click);
            AIAFCSelectionChanged = new DelegateCommand(ExecuteAIAFCSelectionChanged);
            AI_AGC_Click = new DelegateCommand(ExecuteAI_AGC_Click);
            CreateData();
        }

        /// <summary>
        /// 创建数据
        /// </summary>
        public override void CreateData()
        {
            // Fresh collections on each call, so rows from an earlier CreateData are not carried
            // over.
            Anc_In_List = new ObservableCollection<ANCModel>();
            Anc_Out_List = new ObservableCollection<ANCModel>();
            AFC_REF_List = new ObservableCollection<ANCModel>();
            // Null when there is no current message; Send then drops the auto-mix click.
            ANC_AutoMix = CurMess?.ANC_AutoMix;
            // These handlers read the three lists, so the subscriptions rely on the initialisers
            // below filling them.
            Dp.Mixer_AutoPropertyChangedEvent += HandleAutoPropertyChanged;
            Dp.Set_PathChangedEvent += HandlePathChanged;
            Dp.Mixer_MuteChangedEvent += Mixer_MuteChangedEvent;
            InitializeANCInputChannels();
            InitializeANCOutputChannels();
            InitializeANCREFChannels();
            // The device's ANC detection level block, the one ExecuteANCLevelSelectionChanged sends.
            Level_Set = CurMess?.ANC_Level_Set;
            // The AI blocks may each be null. Every command that uses them checks for null before
            // sending.
            aI_ANS = CurMess?.AI_ANS_ANC;
            aI_AFC = CurMess?.AI_AFC;
            AI_AGC = CurMess?.AI_AGC_ANC;
        }

        /// <summary>
        /// 初始化输入通道（AI80月用AI70）
        /// </summary>
        private void InitializeANCInputChannels()
        {
            // One ANCModel per ANC channel block, in dictionary enumeration order. The key becomes
            // the channel.
            foreach (var kvp in CurMess?.ANC_Channel_Set ?? new())
            {
                // CurMess is non-null inside this loop, because the loop only runs over its
                // dictionary. A channel with no name entry gets a null name.
                Anc_In_List.Add(new ANCModel { Channal = kvp.Key, ANC_Channel_Set = kvp.Value, Chanel_Name = CurMess.In_ChannelNames?.GetValueOrDefault(kvp.Key) });
            }
        }

        /// <summary>
        /// ANC输出通道
        /// </summary>
        private void InitializeANCOutputChannels()
        {
            // Output rows carry the channel's ProMixer, which OutClick toggles and sends.
            foreach (var kvp in CurMess?.ANC_MixerList ?? new())
            {
                Anc_Out_List.Add(new ANCModel { Channal = kvp.Key, Mixer = kvp.Value, Chanel_Name = CurMess.Out_ChannelNames?.GetValueOrDefault(kvp.Key) });
            }
        }

        /// <summary>
        /// ANC REF
        /// </summary>
        private void InitializeANCREFChannels()
        {
            foreach (var kvp in CurMess?.AFC_REF_CHN_Set ?? new())
            {
                // Reference rows get no channel name, unlike the input and output rows.
                AFC_REF_List.Add(new ANCModel { Channal = kvp.Key, ANC_Channel_Set = kvp.Value });
            }
        }

        /// <summary>
        /// 更新通道状态
        /// </summary>
        /// <param name="key"></param>
        private void UpdateInputChannelState(string key)
        {
            // SingleOrDefault throws if two channels share a key. It returns null for an unknown
            // key, and the event is then ignored.
            var channel = Anc_In_List.SingleOrDefault(m => m.Channal == key);
            if (channel != null)
            {
                // Reads the current selection from the device's block, so the list follows the
                // device, not the event payload.
                channel.IsEnabled = channel.ANC_Channel_Set?.Set?.IsEnabled == true;
            }
        }

        /// <summary>
        /// True only when at least two inputs are enabled on the device. For example, two enabled
        /// inputs give 2 &gt; 1, which is true; one gives false.
        /// </summary>
        private bool EvaluateANCOutputState()
        {
            return Anc_In_List.Where(m => m.ANC_Channel_Set?.Set?.IsEnabled == true).Count() > 1;
        }

        /// <summary>
        /// 自动混音属性变更发生
        /// </summary>
        /// <param name="obj"></param>
        private void HandleAutoPropertyChanged(string obj)
        {
            // obj is a property path. The numbered variants of each selector fold into the same
            // channel key, so "…Sel.Mic2" updates the "Mic" row.
            switch (obj)
            {
                case "MicAENS.Operation.ANC.Sel.Mic":
                case "MicAENS.Operation.ANC.Sel.Mic1":
                case "MicAENS.Operation.ANC.Sel.Mic2":
                case "MicAENS.Operation.ANC.Sel.Mic3":
                    UpdateInputChannelState("Mic");
                    break;

                case "MicAENS.Operation.ANC.Sel.Hive":
                case "MicAENS.Operation.ANC.Sel.Hive1":
                case "MicAENS.Operation.ANC.Sel.Hive2":
                case "MicAENS.Operation.ANC.Sel.Hive3":
                    UpdateInputChannelState("Hive");
                    break;

                case "MicAENS.Operation.ANC.Sel.Dualc":
                case "MicAENS.Operation.ANC.Sel.Dualc1":
                case "MicAENS.Operation.ANC.Sel.Dualc2":
                case "MicAENS.Operation.ANC.Sel.Dualc3":
                    UpdateInputChannelState("Dualc");
                    break;

                case "MicAENS.Operation.ANC.Sel.Table":
                case "MicAENS.Operation.ANC.Sel.Table1":
                case "MicAENS.Operation.ANC.Sel.Table2":
                case "MicAENS.Operation.ANC.Sel.Table3":
                    UpdateInputChannelState("Table");
                    break;

                case "MicAENS.Operation.ANC.Sel.OnlyMuteRx":
                    // Every output row gets the same value: enabled while two or more inputs are
                    // selected.
                    foreach (var item in Anc_Out_List)
                    {
                        item.IsEnabled = item.IsEnabled = EvaluateANCOutputState();
                    }
                    break;

                case "MicAENS.Operation.ANC.Sel.ANC":
                case "MicAENS.Operation.ANC.Sel.AFC1": //AI60//AI70 AUTOMIX
                case "MicAENS.Operation.ANC.Sel.AFC": //AI80 AUTOMIX
                    // Resyncs every input from its device block. Inputs with no block keep their
                    // current state.
                    foreach (var Set in CurMess?.ANC_Channel_Set ?? new())
                    {
                        foreach (var item in Anc_In_List)
                        {
                            // The nested scan matches rows to device blocks by key. A row whose
                            // block reports IsEnabled as null matches neither branch.
                            if (item.Channal == Set.Key && (Set.Value.Set?.IsEnabled == true)) item.IsEnabled = true;
                            else if (item.Channal == Set.Key && Set.Value.Set?.IsEnabled == false) item.IsEnabled = false;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        private void HandlePathChanged(string channel)
        {
            // Any path change redraws the whole panel, whichever channel it names.
            RefreshView();
        }

        private void HandleMuteChanged(string channel)
        {
        }

        /// <summary>
        /// Sets every output row's IsEnabled to the same given value.
        /// </summary>
        private void UpdateOutputChannelsState(bool isEnabled)
        {
            foreach (var channel in Anc_Out_List)
            {
                channel.IsEnabled = isEnabled;
            }
        }

        /// <summary>
        /// Any mixer's mute change redraws the panel, including a change this panel makes in
        /// ExecuteOutClick.
        /// </summary>
        private void Mixer_MuteChangedEvent(Mixer obj)
        {
            RefreshView();
        }

        /// <summary>
        /// i80M
        /// </summary>
        private void ExecuteAI_ANC_Click()
        {
            // Writes 0 into OnOff on every click rather than flipping it, then sends the block.
            if (aI_ANS?.AI_AFCANS == null) return;
            aI_ANS.AI_AFCANS.OnOff = 0;
            Send(aI_ANS, CFunIndex.FUN_AI_SET);
        }

        private void ExecuteAutoMixClick()
        {
            // Sends the auto-mix channel block as the view left it. A null block is skipped.
            Send(ANC_AutoMix, CFunIndex.FUN_ANC_CHANNEL_SET);
        }

        /// <summary>
        /// 寿命
        /// </summary>
        private void ExecuteAIANCSelectionChanged()
        {
            // Sends the block with the level the slider set.
            Send(aI_ANS, CFunIndex.FUN_AI_SET);
        }

        private void ExecuteANCLevelSelectionChanged()
        {
            // Sends the level block the view's selection changed.
            Send(Level_Set, CFunIndex.FUN_AEC_LEVEL_SET);
        }

        /// <summary>Switches the output mixer's mute and sends it.</summary>
        private void ExecuteOutClick(ProMixer mixer)
        {
            if (mixer?.Mixer == null) return;
            // Any non-zero mute value becomes 0 and 0 becomes 1, so 2 turns into 0.
            mixer.Mixer.Mute = (byte)(mixer.Mixer.Mute == 0 ? 1 : 0);
            Send(mixer, CFunIndex.FUN_MIXER_SET);
            // Notifies Dp after the send, so listeners to mute changes learn of the new state.
            Dp.MuteChanged(mixer.Mixer);
        }

        private void ExecuteInputClick(ProANC_Channel_Set anc)
        {
            // The input block is sent with the switch state the view bound into it.
            Send(anc, CFunIndex.FUN_ANC_CHANNEL_SET);
        }

        private void REFClickClick(ProANC_Channel_Set anc)
        {
            // Reference channels use the same function index as inputs; only the bound list
            // differs.
            Send(anc, CFunIndex.FUN_ANC_CHANNEL_SET);
        }

        /// <summary>Sends a block the view has set to the panel's device.</summary>
        private void Send(object block, CFunIndex fun)
        {
            // A null block is dropped, and nothing is sent when there is no
            // DevOperateRelevantMethod instance.
            if (block != null)
                DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, block, fun);
        }

        /// <summary>
        /// i80M
        /// </summary>
        private void ExecuteAI_AFC_Click()
        {
            if (aI_AFC?.AI_AFCANS == null) return;
            // Flips OnOff: 0 becomes 1, any other value becomes 0.
            aI_AFC.AI_AFCANS.OnOff = (byte)(aI_AFC.AI_AFCANS.OnOff == 0 ? 1 : 0);
            Send(aI_AFC, CFunIndex.FUN_AI_SET);
        }

        /// <summary>
        /// i80M
        /// </summary>
        private void ExecuteAI_AGC_Click()
        {
            if (AI_AGC?.AI_AFCANS == null) return;
            // Flips the AGC switch the same way as AFC, then sends it with FUN_AI_SET.
            AI_AGC.AI_AFCANS.OnOff = (byte)(AI_AGC.AI_AFCANS.OnOff == 0 ? 1 : 0);
            Send(AI_AGC, CFunIndex.FUN_AI_SET);
        }

        private void ExecuteAIAFCSelectionChanged()
        {
            // Sends the AFC block with the level the slider set.
            Send(aI_AFC, CFunIndex.FUN_AI_SET);
        }
    }
}
