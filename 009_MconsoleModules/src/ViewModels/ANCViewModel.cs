namespace Mconsole.Modules.ViewModels
{
    using DevOperate;
    using Mconsole.Modules.Models.FunctionModule;
    using Prism.Commands;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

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

        private ProAI_AFCANS m_ProAI_AFC = new ProAI_AFCANS();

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
        }

        /// <summary>
        /// 创建数据
        /// </summary>
        public override void CreateData()
        {
            Anc_In_List = new ObservableCollection<ANCModel>();
            Anc_Out_List = new ObservableCollection<ANCModel>();
            AFC_REF_List = new ObservableCollection<ANCModel>();
            ANC_AutoMix = Param.ANC_AutoMix;
            // Adds a handler each time CreateData runs. It is attached after the three lists are
            // created, so events that arrive during the rest of initialization find empty or
            // partly filled lists, and those events are skipped by the null checks.
            AIApi.Mixer.PropertyChanegEvent += HandleAutoPropertyChanged;
            InitializeANCInputChannels();
            InitializeANCOutputChannels();
            InitializeANCREFChannels();
            // LevelSet needs at least four entries. Indices 0 to 3 map to Mic, Hive, Dualc and
            // Table, the same order ExecuteANCLevelSelectionChanged sends them in.
            Level_Set = new ProAEC_Level_Set
            {
                Mic = Param.ANC_AutoMix.LevelSet[0],
                Hive = Param.ANC_AutoMix.LevelSet[1],
                Dualc = Param.ANC_AutoMix.LevelSet[2],
                Table = Param.ANC_AutoMix.LevelSet[3]
            };
            ANC_AutoMix = Param.ANC_AutoMix;
            aI_ANS = Param.ANC_AutoMix.aI_ANC;
            aI_AFC = Param.ANC_AutoMix.aI_AFC;
            AI_AGC = Param.ANC_AutoMix.aI_AGC;
        }

        /// <summary>
        /// 初始化输入通道（AI80月用AI70）
        /// </summary>
        private void InitializeANCInputChannels()
        {
            // One ANCModel per dicIn entry, in dictionary enumeration order. The key becomes the
            // channel Path.
            foreach (var kvp in Param.ANC_AutoMix.dicIn)
            {
                Anc_In_List.Add(new ANCModel(kvp.Key, kvp.Value));
            }
            foreach (var Set in Anc_In_List)
            {
                // Matches AutoMix_In by key equal to Path. If several keys match, the last one
                // wins. With no match, the model keeps its constructor values.
                foreach (var item in Param.AutoMix_In.Where(kv => kv.Key == Set.Path))
                {
                    Set.Model.NumString = item.Value.Num_Model;
                    Set.Model.Volume = item.Value.Volume;
                }
            }
        }

        /// <summary>
        /// ANC输出通道
        /// </summary>
        private void InitializeANCOutputChannels()
        {
            foreach (var kvp in Param.ANC_AutoMix.dicOut)
            {
                Anc_Out_List.Add(new ANCModel(kvp.Key, kvp.Value));
            }
        }

        /// <summary>
        /// ANC REF
        /// </summary>
        private void InitializeANCREFChannels()
        {
            foreach (var kvp in Param.ANCREF_REF_CHA)
            {
                AFC_REF_List.Add(new ANCModel(kvp.Key, kvp.Value));
            }
        }

        /// <summary>
        /// 更新通道状态
        /// </summary>
        /// <param name="key"></param>
        private void UpdateInputChannelState(string key)
        {
            // SingleOrDefault throws if two channels share a Path. It returns null for an unknown
            // key, and the event is then ignored.
            var channel = Anc_In_List.SingleOrDefault(m => m.Path == key);
            if (channel != null)
            {
                // Reads the current selection from dicIn, so the list follows the shared parameter
                // store, not the event payload.
                channel.IsEnabled = Param.ANC_AutoMix.dicIn[channel.Path];
            }
        }

        private bool EvaluateANCOutputState()
        {
            // True only when more than one input is selected. For example, two of four inputs on
            // gives true, and one gives false.
            return Param.ANC_AutoMix.dicIn.Where(m => m.Value == true).Count() > 1;
        }

        /// <summary>
        /// 自动混音属性变更发生
        /// </summary>
        /// <param name="obj"></param>
        private void HandleAutoPropertyChanged(string obj)
        {
            // Names ending in 1, 2 or 3 map to the same channel as the bare name. Unknown names
            // fall through to default and change nothing.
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
                    // Every output gets the same state, taken from the count of selected inputs.
                    foreach (var item in Anc_Out_List)
                    {
                        item.IsEnabled = item.IsEnabled = EvaluateANCOutputState();
                    }
                    break;

                case "MicAENS.Operation.ANC.Sel.ANC":
                case "MicAENS.Operation.ANC.Sel.AFC1": //AI60//AI70 AUTOMIX
                case "MicAENS.Operation.ANC.Sel.AFC": //AI80 AUTOMIX
                    // Resyncs every input from dicIn. Inputs whose Path has no dicIn entry keep
                    // their current state.
                    foreach (var Set in Param.ANC_AutoMix.dicIn)
                    {
                        foreach (var item in Anc_In_List)
                        {
                            if (item.Path == Set.Key && (Set.Value == true)) item.IsEnabled = true;
                            else if (item.Path == Set.Key && Set.Value == false) item.IsEnabled = false;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        private void HandlePathChanged(string channel)
        {
        }

        private void HandleMuteChanged(string channel)
        {
        }

        private void UpdateOutputChannelsState(bool isEnabled)
        {
            foreach (var channel in Anc_Out_List)
            {
                channel.IsEnabled = isEnabled;
            }
        }

        private void Mixer_MuteChangedEvent(Mixer obj)
        {
        }

        /// <summary>
        /// i80M
        /// </summary>
        private void ExecuteAI_ANC_Click()
        {
            // Always sends the OFF value. No local state is toggled here.
            AIApi.Mixer.SetParameterValue(
            "AI.Main.Operation.ANC", "MicAENS.Operation.ANC.OFF"
            );
        }

        private void ExecuteAutoMixClick()
        {
        }

        /// <summary>
        /// 寿命
        /// </summary>
        private void ExecuteAIANCSelectionChanged()
        {
            // Sends the slider value as its ToString text.
            AIApi.Mixer.SetParameterValue(
                "MicAENS.Operation.ANC.LampH", Param.ANC_AutoMix.aI_ANC.ProMixer.SliderValue.ToString()
                );
        }

        private void ExecuteANCLevelSelectionChanged()
        {
            // The order of LevelSet indices here must match the mapping set up in CreateData.
            AIApi.Mixer.SetParameterValue("MicAENS.Operation.ANC.Level.Mic", Param.ANC_AutoMix.LevelSet[0].ToString());
            AIApi.Mixer.SetParameterValue("MicAENS.Operation.ANC.Level.Hive", Param.ANC_AutoMix.LevelSet[1].ToString());
            AIApi.Mixer.SetParameterValue("MicAENS.Operation.ANC.Level.Dualc", Param.ANC_AutoMix.LevelSet[2].ToString());
            AIApi.Mixer.SetParameterValue("MicAENS.Operation.ANC.Level.Table", Param.ANC_AutoMix.LevelSet[3].ToString());
        }

        private void ExecuteOutClick(ProMixer mixer)
        {
        }

        private void ExecuteInputClick(ProANC_Channel_Set anc)
        {
        }

        private void REFClickClick(ProANC_Channel_Set anc)
        {
        }

        /// <summary>
        /// i80M
        /// </summary>
        private void ExecuteAI_AFC_Click()
        {
            // Flips the local state first and then sends the new state. Nothing rolls the flag
            // back if the send has no effect on the device.
            aI_AFC.IsEnabled = !aI_AFC.IsEnabled;
            AIApi.Mixer.SetParameterValue(
            "AI.Main.Operation.AFC", aI_AFC.IsEnabled ? "MicAENS.Operation.ANC.FeedSelect.ON" : "MicAENS.Operation.ANC.FeedSelect.OFF"
            );
        }

        /// <summary>
        /// i80M
        /// </summary>
        private void ExecuteAI_AGC_Click()
        {
            // This is the same object that AI_AGC references after CreateData, so the bound view
            // sees the flip.
            Param.ANC_AutoMix.aI_AGC.IsEnabled = !Param.ANC_AutoMix.aI_AGC.IsEnabled;
            AIApi.Mixer.SetParameterValue(
            "Rx.Main.AI.Operation.AGC", Param.ANC_AutoMix.aI_AGC.IsEnabled ? "MicAENS.Operation.ANC.FeedSelect.ON" : "MicAENS.Operation.ANC.FeedSelect.OFF"
            );
        }

        private void ExecuteAIAFCSelectionChanged()
        {
            // Sends the AFC slider value as its ToString text.
            AIApi.Mixer.SetParameterValue(
                "AI.Main.Operation.AFC.LampH", Param.ANC_AutoMix.aI_AFC.ProMixer.SliderValue.ToString()
                );
        }
    }
}
