using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AppHelper;
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using Mconsole.Services;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// View model for the selected input's mode and phantom power. It follows the channel chosen
    /// on the device and writes each change to the device.
    /// </summary>
    public class InputPowerViewModel : FunctionViewModelBase
    {
        public ObservableCollection<InputPowerModel> InputPowerList { get; set; }

        public InputPowerModel SelectModel { get; set; }

        public DelegateCommand<object> TestSignalCommand { get; private set; }

        public DelegateCommand<ProInputMode> SelectCommand { get; private set; }

        public DelegateCommand<object> FunctionCommand { get; private set; }

        public DelegateCommand<ProPhantomPower> Line_Mic_OnOff { get; private set; }

        /// <summary>The panel of the given channel key, on the current device's inputs.</summary>
        public InputPowerViewModel(string key)
        {
            Key = key;
            ChannelType = Enum_Channel_Type.In;
            CreateData();
        }

        /// <summary>
        /// One row per phantom power block of the device, with the same channel's input mode, gain
        /// and name.
        /// </summary>
        public override void CreateData()
        {
            TestSignalCommand = new DelegateCommand<object>(TestSignalClick);
            SelectCommand = new DelegateCommand<ProInputMode>(Select_Click);
            FunctionCommand = new DelegateCommand<object>(FunctionClick);
            Line_Mic_OnOff = new DelegateCommand<ProPhantomPower>(ExecuteLine_Mic_OnOff);
            DevMess mess = CurMess ?? new DevMess();
            InputPowerList = new ObservableCollection<InputPowerModel>((mess.PowerList ?? new Dictionary<string, ProPhantomPower>()).Select(item => new InputPowerModel
            {
                Channal = item.Key, PhantomPower = item.Value, InputMode = mess.InputModeList?.GetValueOrDefault(item.Key), GainValue = mess.Gain_In_List?.GetValueOrDefault(item.Key),
                Chanel_Name = mess.In_ChannelNames?.GetValueOrDefault(item.Key), IsEnabledLine = true, IsEnabledMic = item.Value.PhantomPower?.ShowMic ?? true
            }));
            // Picks up the panel's channel (or the first). A channel chosen on the device later
            // replaces SelectModel.
            SelectChangeEvent(InputPowerList.FirstOrDefault(p => p.Channal == Key) ?? InputPowerList.FirstOrDefault());
        }

        private void ModelChangeEvent(string key, InputPowerModel data)
        {
            SelectChangeEvent(data);
        }
        private void SelectChangeEvent(InputPowerModel data)
        {
            if (data == null) return;


            SelectModel = data;
            RaisePropertyChanged("SelectModel");
        }

        /// <summary>Opens the test-signal dialog on the selected channel.</summary>
        private void TestSignalClick(object sender)
        {
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("Channel", SelectModel?.Channal);
            ContainerLocator.Current?.Resolve<IDialogService>()?.ShowDialog("TestSignalSettingsView", parameters, r => { });
        }


        private void Select_Click(ProInputMode value)
        {
            // Only an input row of this panel may change input settings. Any other block is
            // logged and left untouched.
            InputPowerModel row = InputPowerList?.FirstOrDefault(p => p.InputMode == value);
            if (row == null || value?.InputMode == null)
            {
                LogHelper.Error("该对象不是输入模块，请重新选择对象");
                return;
            }
            SelectChangeEvent(row);
            // Switching to MIC while the phantom block is on line first moves it to mic on the
            // device. Other modes leave it as it is.
            InputMode mode = value.InputMode;
            if (mode.NameList != null && mode.ValueList != null && mode.CurrentName.ToUpper() == "MIC")
            {
                if (SelectModel.PhantomPower?.PhantomPower != null && SelectModel.PhantomPower.PhantomPower.Line != 0)
                {
                    SelectModel.PhantomPower.PhantomPower.Line = 0;
                    DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, SelectModel.PhantomPower, CFunIndex.FUN_PHANTOM_POWER_SET);
                }
            }
            // The mode (set on the row's block by the view) goes to the device.
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, value, CFunIndex.FUN_INPUT_MODE_SET);
            RaisePropertyChanged("SelectModel");
            

        }

        private void ExecuteLine_Mic_OnOff(ProPhantomPower proPhantomPower)
        {
            InputPowerModel row = InputPowerList?.FirstOrDefault(p => p.PhantomPower == proPhantomPower);
            if (row == null || proPhantomPower?.PhantomPower == null)
            {
                LogHelper.Error("该对象不是输入模块，请重新选择对象");
                return;
            }
            // The same guard as Select_Click applies; the row's phantom power (set on its block by
            // the view) goes to the device.
            SelectChangeEvent(row);
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, proPhantomPower, CFunIndex.FUN_PHANTOM_POWER_SET);
            RaisePropertyChanged("SelectModel");
        }
        protected override void DevSelectChannelEvent(string channel)
        {
            SelectChangeEvent(InputPowerList?.FirstOrDefault(p => p.Channal == channel));
        }

        /// <summary>A row clicked becomes the selected one.</summary>
        private void FunctionClick(object sender)
        {
            SelectChangeEvent(sender as InputPowerModel);
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }

}
