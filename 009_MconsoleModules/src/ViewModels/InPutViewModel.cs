using DevOperate;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;

namespace Mconsole.Modules.ViewModels {
    public partial class InPutViewModel : FunctionViewModelBase {
        private ObservableCollection<InPutModel> inputList;
        private ObservableCollection<InPutModel> inGainList;
        private ObservableCollection<ProInSrc> modelList;
        private bool testSignal;
        private bool thirdselvisible;

        public DelegateCommand<object> FunctionCommand { get; }
        public DelegateCommand<ProPriority_Input> SelectCommand { get; }
        public DelegateCommand<object> TestSignalCommand { get; }
        public DelegateCommand<ProInputMode> SelectInModelCommand { get; }

        public ObservableCollection<InPutModel> InputList {
            get {
                return inputList;
            }
            set {
                inputList = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<InPutModel> InGainList {
            get {
                return inGainList;
            }
            set {
                inGainList = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<ProInSrc> ModelList {
            get {
                return modelList;
            }
            set {
                modelList = value;
                RaisePropertyChanged();
            }
        }
        public bool TestSignal {
            get {return testSignal; }
            set { testSignal = value;RaisePropertyChanged(); }
        }
        public bool ThirdSelVisible { get { return thirdselvisible; } set { thirdselvisible = value; RaisePropertyChanged(); } }

        public override void CreateData() {
            
        }

        public override void LanguageSwitching(string lang) {
            // Rebuilds every combo box source when the language changes, so each item label
            // follows the new language. Selections are matched by Addr rather than by item
            // reference, so they can be found again in the new lists.
            WbeSelComboBox_ItemSource = CreateComboxItemList("Wbe_sel");
            SineSelComboBox_ItemSource = CreateComboxItemList("Sine_sel");
            Glu_PreSel1ComboBox_ItemSource = CreateComboxItemList("Glu_PreSel1");
            Glu_PreSel2ComboBox_ItemSource = CreateComboxItemList("Glu_PreSel2");
            // This source takes the bool overload, not a parameter name, unlike the other combo
            // boxes.
            SyscomComboBox_ItemSource = CreateComboxItemList(true);
            VECComboBox_ItemSource = CreateComboxItemList("Vec");
            Rta_SelComboBox_ItemSource = CreateComboxItemList("Rta_Sel");
            Priority_Input_SureComboBox_ItemSource = CreateComboxItemList("Priority_sure");
        }

        // 私有方法及其它
        /// <summary>
        /// 接收改值不进行延时调用
        /// </summary>
        /// <param name="channel"></param>
        private void SliderChangeMethod(string channel) {

        }
        /// <summary>
        /// 根据传入值创建Combox源
        /// </summary>
        /// <param name="IsOff">是否开启选中</param>
        /// <returns></returns>
        private ObservableCollection<ComboxIsEnableItem> CreateComboxItemList(bool IsOff) {
            return null;
        }
        /// <summary>
        /// 通过参数名 指定【Yes/No】面板
        /// </summary>
        /// <param name="parameName">参数名</param>
        /// <returns></returns>
        private ObservableCollection<ComboxIsEnableItem> CreateComboxItemList(string parameName) {
            return null;
        }
        /// <summary>
        /// 检查写传addId，接收只改值
        /// </summary>
        private void SliderTiemMethod(object sender, ElapsedEventArgs e) {
        }
        /// <summary>
        /// 功能项被点击【输入端子=> 输入设置】 => 【输入模式设置】
        /// </summary>
        /// <param name="sender"></param>
        private void FunctionClick(object sender) {
            
        }
        /// <summary>
        /// 优先级设置设置组件开关被选择
        /// </summary>
        /// <param name="value"></param>
        private void Select_Click(ProPriority_Input value) {
            // Records the chosen label and index under the "I_Priority" tag before the value is
            // posted to the device, so the record exists even if the post fails.
            SetBuriedBitPoint("I_Priority", value.SelectIndexModel.Label + " " + value.SelectIndex, OperateType.Select);
            // Sends the raw Value of the chosen item, not its label, to the address this priority
            // input carries.
            Post(value.Addr_SetData, value.SelectIndexModel.Value);
        }
        /// <summary>
        /// 输入源设置设置组件开关被选择
        /// </summary>
        /// <param name="value"></param>
        private void SelectInMode_Click(ProInputMode value) {
            // Uses the same "I_Priority" tag as the priority switches, so both kinds of change are
            // recorded together.
            SetBuriedBitPoint("I_Priority", value.SelectIndexModel.Label + " " + value.SelectIndex, OperateType.Select);
            Post(value.Addr_SetData, value.SelectIndexModel.Value);
        }
        private void TestSignalClick(object sender) {
            // Convert.ToByte on a bool gives 1 for true and 0 for false, so the device gets the
            // switch state as a single byte.
            Post((ushort)0x305C, Convert.ToByte(TestSignal));
        }
        /// <summary>
        /// 当Text_Signal=Close时，禁止设置Gain、ComboBox、Test_Signal_Level三处，只实现上述功能
        /// </summary>
        /// <param name="value"></param>
        private void ModeUpdataToIsItemEable(InSrc value) {
            // When the test signal source is Close, only the visibility flags are reset. Gain,
            // combo box selections and priorities keep their last values.
            if (value.Text_Signal.Source != InSrc.SetTest_SignalMode.Close) {
                SsThirdSigButtonVis = System.Windows.Visibility.Visible;
                // Only a device value of exactly 1 turns the switch on; any other value turns it
                // off.
                TestSignal = (value.Test_Signal == 1 ? true : false);
                // First throws if no item has a matching Addr. The combo box sources must already
                // be built, by LanguageSwitching, and must cover every address the device can
                // report.
                SyscomSelectedItem = SyscomComboBox_ItemSource.First(p => p.Addr == value.SysCOM.Addr);
                VECSelectedItem = VECComboBox_ItemSource.First(p => p.Addr == value.VEC.Addr);
                Rta_SelSelectedItem = Rta_SelComboBox_ItemSource.First(p => p.Addr == value.RTA_Sel.Addr);
                GainValue = value.Gain._60dBto12dB_Label;
                Test_Signal_LevelValue = value.Test_Signal_Level.Label;
                // Each priority wrapper is rebuilt from the device data and shares SelectCommand,
                // so clicking any of them goes through Select_Click.
                Priority_In1 = new ProPriority_Input(value.Priority_In_1, SelectCommand);
                // The confirm selection is set between input 1 and input 2, in the same way as the
                // other combo boxes.
                Priority_Input_SureSelectedItem = Priority_Input_SureComboBox_ItemSource.First(p => p.Addr == value.Priority_Input_Sure.Addr);
                Priority_In2 = new ProPriority_Input(value.Priority_In_2, SelectCommand);
                Priority_In3 = new ProPriority_Input(value.Priority_In_3, SelectCommand);
                Priority_In4 = new ProPriority_Input(value.Priority_In_4, SelectCommand);
                Priority_In5 = new ProPriority_Input(value.Priority_In_5, SelectCommand);
                Priority_In6 = new ProPriority_Input(value.Priority_In_6, SelectCommand);
                Priority_In7 = new ProPriority_Input(value.Priority_In_7, SelectCommand);
                Priority_In8 = new ProPriority_Input(value.Priority_In_8, SelectCommand);
                // The third selector is shown only when the 2nd/3rd mode value is 0.
                ThirdSelVisible = (value.In_Mode_2nd_3rd_Sel.Value == 0 ? true : false);
                //信号发生器optional
                SybComboxSelectVisible = (value.Test_Sc_Select.Value == 1 ? true : false);//自定义白噪音
                SpecifiedComboxSelectVisible = (value.Test_Sc_Select.Value == 2 ? true : false);//特定噪音
                SpecfChan = value.FC_Specified;
            } else {
                // Hides everything tied to the test signal so no control stays visible while the
                // source is Close.
                SsThirdSigButtonVis = System.Windows.Visibility.Collapsed;
                ThirdSelVisible = false;
                SybComboxSelectVisible = false;//自定义白噪音
                SpecifiedComboxSelectVisible = false;//特定噪音
            }
        }
        /// <param name="index">是【2nd】还是【3rd】</param>
        /// <param name="type">若是AES_UB,type有效</param>
        public void SetComboBoxState(InPutModel input, InSrc InModel, ObservableCollection<ComboxIsEnableItem> cobList, byte index, int chan1, int chan2, int type) {
            
        }
        /// <summary>
        /// 16位字符串转数字，（取最后两位）
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        private string StringaToNumber(string str) {
           
            return "";
        }

    }
}
