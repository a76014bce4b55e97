using DevOperate;
using Mconsole.Commom.Models;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using System;
using System.Collections.Generic;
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
        public DelegateCommand<ProInSrc> SetingModelCommand { get; }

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

        /// <summary>The panel of the given key ("InputGain" + channel), on the current device's inputs.</summary>
        public InPutViewModel(string key) {
            Key = key;
            ChannelType = Enum_Channel_Type.In;
            FunctionCommand = new DelegateCommand<object>(FunctionClick);
            SelectCommand = new DelegateCommand<ProPriority_Input>(Select_Click);
            TestSignalCommand = new DelegateCommand<object>(TestSignalClick);
            SelectInModelCommand = new DelegateCommand<ProInputMode>(SelectInMode_Click);
            SetingModelCommand = new DelegateCommand<ProInSrc>(SetingModel_Click);
            CreateData();
        }

        /// <summary>
        /// One gain row per input gain of the device (a gain typed into a row is sent by
        /// TypedGainCommand; each row asks the device for its gain) and one priority row per
        /// priority input, with the input mode of the same channel.
        /// </summary>
        public override void CreateData() {
            DevMess mess = CurMess ?? new DevMess();
            TestSignal = mess.NoiseMux?.InputMode?.Mode == 1;
            InGainList = new ObservableCollection<InPutModel>((mess.Gain_In_List ?? new Dictionary<string, ProGain>()).Select(item => new InPutModel {
                GainValue = item.Value, Chanel_Name = mess.In_ChannelNames?.GetValueOrDefault(item.Key), IsSelect = "InputGain" + item.Key == Key }));
            InputList = new ObservableCollection<InPutModel>((mess.PriorityInputList ?? new Dictionary<string, ProPriority_Input>()).Select(item => new InPutModel {
                InputSource = item.Value, InputMode = mess.InputModeList?.GetValueOrDefault(item.Key), SelectMode = mess.InputModeList?.GetValueOrDefault(item.Key),
                Chanel_Name = mess.In_ChannelNames?.GetValueOrDefault(item.Key), TestSignal = TestSignal, ThirdSelVisible = true }));
            ModelList = new ObservableCollection<ProInSrc>(mess.XLR_In_Sel_List?.Values ?? Enumerable.Empty<ProInSrc>());
            foreach (ProInSrc item in ModelList)
                if (item.InSrc != null) item.InSrc.ModeChangeEvent += ModeUpdataToIsItemEable;
            ThirdSelVisible = InputList.Count > 0;
            LanguageSwitching(null);
            foreach (ProGain gain in (mess.Gain_In_List ?? new Dictionary<string, ProGain>()).Values)
                DevOperateRelevantMethod.Instance?.ReadGain(CurDevRel, gain);
        }

        /// <summary>The closed panel no longer follows the device's sources.</summary>
        public override void Dispose() {
            base.Dispose();
            foreach (ProInSrc item in ModelList ?? new ObservableCollection<ProInSrc>())
                if (item.InSrc != null) item.InSrc.ModeChangeEvent -= ModeUpdataToIsItemEable;
        }

        public override void LanguageSwitching(string lang) {
            // Rebuilds every combo box source, so each item label follows the language; the 2nd
            // and 3rd lists then block what the rows already chose.
            foreach (InPutModel input in InputList ?? new ObservableCollection<InPutModel>()) {
                input.CobList = CreateComboxItemList(true);
                input.AlternateCobList = CreateComboxItemList(true);
                input.ThirdSelCobList = CreateComboxItemList(true);
                InputMode mode = input.InputMode?.InputMode;
                input.InputModeList = new ObservableCollection<ComboxItemLangUint>((mode?.NameList ?? new string[0]).Select((name, i) =>
                    new ComboxItemLangUint { ProName = name, Value = mode.ValueList != null && i < mode.ValueList.Length ? Convert.ToUInt32(mode.ValueList[i]) : (uint)i }));
                Priority_Input sel = input.InputSource?.Priority_Input;
                if (sel == null) continue;
                SetComboBoxState(input, null, input.AlternateCobList, 2, sel.PrimarySel, sel.SecondarySel, 0);
                SetComboBoxState(input, null, input.ThirdSelCobList, 3, sel.PrimarySel, sel.SecondarySel, 0);
            }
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
            // "Off" (0) first, then the device's inputs (1, 2, ...) by their names.
            ObservableCollection<ComboxIsEnableItem> list = new ObservableCollection<ComboxIsEnableItem> { new ComboxIsEnableItem { ProName = "Off", Value = 0, IsEnable = true } };
            byte value = 1;
            foreach (string channel in (CurMess?.Gain_In_List ?? new Dictionary<string, ProGain>()).Keys)
                list.Add(new ComboxIsEnableItem { ProName = CurMess.In_ChannelNames?.GetValueOrDefault(channel)?.Chanel_Name_Set?.NameText ?? channel, Value = value++, IsEnable = IsOff });
            return list;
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
            foreach (InPutModel item in (InputList ?? new ObservableCollection<InPutModel>()).Concat(InGainList ?? new ObservableCollection<InPutModel>()))
                item.IsSelect = item == sender;
        }
        /// <summary>
        /// 优先级设置设置组件开关被选择
        /// </summary>
        /// <param name="value"></param>
        private void Select_Click(ProPriority_Input value) {
            // The 2nd and 3rd lists of the row block what it now chooses first and second; the
            // whole priority block (its three choices) goes to the device.
            InPutModel input = InputList?.FirstOrDefault(item => item.InputSource == value);
            Priority_Input sel = value?.Priority_Input;
            if (sel == null) return;
            if (input?.AlternateCobList != null) SetComboBoxState(input, null, input.AlternateCobList, 2, sel.PrimarySel, sel.SecondarySel, 0);
            if (input?.ThirdSelCobList != null) SetComboBoxState(input, null, input.ThirdSelCobList, 3, sel.PrimarySel, sel.SecondarySel, 0);
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, value, CFunIndex.FUN_PRIORITY_INPUT_SET);
        }
        /// <summary>
        /// 输入源设置设置组件开关被选择
        /// </summary>
        /// <param name="value"></param>
        private void SelectInMode_Click(ProInputMode value) {
            // The chosen mode goes to the device as the channel's input mode block.
            if (value?.InputMode == null) return;
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, value, CFunIndex.FUN_INPUT_MODE_SET);
        }
        /// <summary>The source chosen in the list is the one in use, sent as the input source block.</summary>
        private void SetingModel_Click(ProInSrc value) {
            if (value?.InSrc == null) return;
            ModeUpdataToIsItemEable(value.InSrc);
            DevOperateRelevantMethod.Instance?.SendInputSource(CurDevRel, value);
        }
        private void TestSignalClick(object sender) {
            // Convert.ToByte on a bool gives 1 for true and 0 for false, so the device's noise
            // source block gets the switch state as its mode.
            ProInputMode noise = CurMess?.NoiseMux;
            if (noise?.InputMode == null) return;
            noise.InputMode.Mode = Convert.ToByte(TestSignal);
            ModeUpdataToIsItemEable(ModelList?.FirstOrDefault(item => item.InSrc?.IsEable == true)?.InSrc);
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, noise, CFunIndex.FUN_INPUT_MODE_SET);
        }
        /// <summary>
        /// 当Text_Signal=Close时，禁止设置Gain、ComboBox、Test_Signal_Level三处，只实现上述功能
        /// </summary>
        /// <param name="value"></param>
        private void ModeUpdataToIsItemEable(InSrc value) {
            // The source now in use is the one enabled; the rows follow the test signal switch.
            foreach (ProInSrc item in ModelList ?? new ObservableCollection<ProInSrc>())
                if (item.InSrc != null) item.InSrc.IsEable = item.InSrc == value;
            foreach (InPutModel input in InputList ?? new ObservableCollection<InPutModel>())
                input.TestSignal = TestSignal;
        }
        /// <param name="index">是【2nd】还是【3rd】</param>
        /// <param name="type">若是AES_UB,type有效</param>
        public void SetComboBoxState(InPutModel input, InSrc InModel, ObservableCollection<ComboxIsEnableItem> cobList, byte index, int chan1, int chan2, int type) {
            // Every item is selectable again first; "Off" (0) always stays selectable. The 2nd
            // list blocks the first choice (chan1), the 3rd blocks the first and second (chan2).
            foreach (ComboxIsEnableItem item in cobList)
                item.IsEnable = item.Value == 0 || (item.Value != chan1 && (index < 3 || item.Value != chan2));
            // A 2nd choice needs a first one, a 3rd choice a second one.
            if (index == 2) input.IsSelectEnableSecondarySel = chan1 != 0;
            else input.IsSelectEnableThirdSel = chan2 != 0;
            input.IsSelectEnablePrimarySel = true;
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
