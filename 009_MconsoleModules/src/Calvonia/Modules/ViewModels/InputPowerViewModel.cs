using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using AppHelper;
using DevOperate;
using Calvonia.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// View model for the selected input's mode and phantom power. It follows library selections by
    /// ID and writes each change to the device before updating the bound model.
    /// </summary>
    public class InputPowerViewModel : FunctionViewModelBase
    {
        public ObservableCollection<InputPowerModel> InputPowerList { get; set; }

        public InputPowerModel SelectModel { get; set; }

        public DelegateCommand<object> TestSignalCommand { get; private set; }

        public DelegateCommand<ProInputMode> SelectCommand { get; private set; }

        public DelegateCommand<object> FunctionCommand { get; private set; }

        public DelegateCommand<ProPhantomPower> Line_Mic_OnOff { get; private set; }
        public override void CreateData()
        {
            TestSignalCommand = new DelegateCommand<object>(TestSignalClick);
            SelectCommand = new DelegateCommand<ProInputMode>(Select_Click);
            FunctionCommand = new DelegateCommand<object>(FunctionClick);
            Line_Mic_OnOff = new DelegateCommand<ProPhantomPower>(ExecuteLine_Mic_OnOff);
            // Selections broadcast by ID replace SelectModel. A null payload is ignored, so the
            // previous selection stays.
            Messenger.Default.Register<string, InputPowerModel>(this, CalvoniaDevice.BroadcastLibrarySelectByID, ModelChangeEvent);
            // Picks up whatever was selected before this view existed. Without it the panel stays
            // empty until the next broadcast.
            SelectChangeEvent(CalvoniaDevice.SelectInputPowerModel);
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

        private void TestSignalClick(object sender)
        {

        }


        private void Select_Click(ProInputMode value)
        {
            // Only the input module's button tag may change input settings. Any other selection is
            // logged and left untouched.
            if(SelectModel.Tag != CalvoniaDevice.SelectButton)
            {
                ExceptionLogInfo.exceptionLogInfo("该对象不是输入模块，请重新选择对象");
                return;
            }
            // Switching to MIC while phantom power is Lin first moves power to Mic on the device,
            // then on the model. Other modes leave power as it is.
            if(value == ProInputMode.MIC)
            {
                if (SelectModel.Model.PhantomPower.Power == ProPhantomPower.Lin)
                {
                    CalvoniaDevice.DataControl.SetLine_Mic_PhantomPower(SelectModel.Model.thisEquipmentChanel, ProPhantomPower.Mic);
                    SelectModel.Model.PhantomPower.Power = ProPhantomPower.Mic;
                }
            }
            // The model is updated before the device call, so the view shows the new mode even if
            // the write fails.
            SelectModel.Model.InputMode.InputMode = value;
            CalvoniaDevice.DataControl.setInputModeObj(SelectModel.Model, value);
            RaisePropertyChanged("SelectModel");
            

        }

        private void ExecuteLine_Mic_OnOff(ProPhantomPower proPhantomPower)
        {
            if (SelectModel.Tag != CalvoniaDevice.SelectButton)
            {
                ExceptionLogInfo.exceptionLogInfo("该对象不是输入模块，请重新选择对象");
                return;
            }
            // Device first, then model. The same tag guard as Select_Click applies.
            CalvoniaDevice.DataControl.SetLine_Mic_PhantomPower(SelectModel.Model.thisEquipmentChanel, proPhantomPower);
            SelectModel.Model.PhantomPower.Power = proPhantomPower;
            RaisePropertyChanged("SelectModel");
        }
        protected override void DevSelectChannelEvent(string channel)
        {
            
        }

        private void FunctionClick(object sender)
        {
            WorkModeDialogForm DialogProperty = new WorkModeDialogForm();
            DialogProperty.Modes = new List<string>() { "工作", "呼叫" };
            IDialogParameters DialogParameter = new DialogParameters();
            // Any Config.Mode value other than "工作" preselects "呼叫", so an unknown or null mode
            // falls to the second option.
            DialogProperty.Selected = (SelectModel.Config.Mode == "工作" ? "工作" : "呼叫");


            base.App_DialogWindow("WorkModeDialogForm", DialogParameter, r =>
            {

            }, DialogProperty.Title, 240, 150);
        }
        public override void Dispose()
        {
            Messenger.Default.UnRegisterAll(this);
        }
    }

}
