/*
 * Lists the device's inputs with their gains and sends the device's main gain. Typed gain text is
 * parsed and sent at once. Each slider move pushes the gain onto a stack and starts a 100 ms
 * timer, and every tick pops one entry and sends it until the stack is empty, when the timer stops
 * itself. Lock states from PresetLockParam are copied onto the input rows whose SDK_Guid matches.
 */
using Mconsole.Modules.Method;
using Mconsole.Modules.Models.FunctionModule.AMP;
using Mconsole.Modules.Models.Win;
using Mconsole.Modules.ViewModels.FunctionModule.AMP;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using Prism.Commands;
using System.Collections;
using static System.Net.Mime.MediaTypeNames;
using DevOperate;
using Mconsole.Services;
using System.Collections.Generic;

namespace Mconsole.Modules.ViewModels
{
    public partial class InPutSettingViewModel : AMPBaseModel
    {
        /// <summary>
        /// The timer and stack together pace slider updates: each slider move adds an entry, and
        /// each tick sends one.
        /// </summary>
        private Timer _sliderTime;
        private Stack _sliderStack;
        public ProGain _gainValue;
        public bool _inputVisibility;
        public bool _inputPowerVisibility;
        public bool _MainGainVisible;
        private ObservableCollection<AMPInputSettingModel> _InputList;

        public ProGain GainValue {
            get { return _gainValue; }  
            set { 
                SetProperty(ref _gainValue, value);
            }
        }
        public bool InputVisibility
        {
            get { return _inputVisibility; }
            set
            {
                SetProperty(ref _inputVisibility, value);
            }
        }
        public bool InputPowerVisibility
        {
            get { return _inputPowerVisibility; }
            set
            {
                SetProperty(ref _inputPowerVisibility, value);
            }
        }
        public bool MainGainVisible
        {
            get { return _MainGainVisible; }
            set
            {
                SetProperty(ref _MainGainVisible, value);
            }
        }

        public ObservableCollection<AMPInputSettingModel> InputList
        {
            get { return _InputList; }
            set { SetProperty(ref _InputList, value); }
        }

        /// <summary>
        /// The device's main gain, sent when typed or, after the slider rests, when slid.
        /// </summary>
        public InPutSettingViewModel()
        {
            _sliderStack = new Stack();
            _sliderTime = new Timer(100);
            _sliderTime.Elapsed += SliderTiemMethod;
            // GainValue stays null when there is no CurMess or main gain. In that case the main
            // gain is hidden and no text handler is attached.
            GainValue = CurMess?.MainGain;
            MainGainVisible = GainValue?.Gain != null;
            if (GainValue?.Gain != null)
                GainValue.Gain.TextChangedEvent += Gain_TextChangedEvent;
        }

        private DelegateCommand<object> _ValueChangedCommand;
        public DelegateCommand<object> ValueChangedCommand =>
             _ValueChangedCommand ?? (_ValueChangedCommand = new DelegateCommand<object>(ExecuteCommandName));

        /// <summary>
        /// The same GainValue reference is pushed each time, so every later pop sends whatever the
        /// gain holds at that moment, not the value it had at push time. Setting Enabled starts the
        /// timer if it was stopped.
        /// </summary>
        public void ExecuteCommandName(object sender)
        {
            _sliderStack.Push(GainValue);
            _sliderTime.Enabled = true;
        }

        /// <summary>One row per input of the device, with its gain.</summary>
        protected override void CreateData()
        {
            Dictionary<string, ProGain> inputs = CurMess?.Gain_In_List ?? new Dictionary<string, ProGain>();
            // Each input's ModuleAddr is its position plus one, in the dictionary's enumeration
            // order, so a device with two inputs gives rows 1 and 2.
            InputList = new ObservableCollection<AMPInputSettingModel>(inputs.Select((p, i) => new AMPInputSettingModel { SDK_Guid = p.Key, GainValue = p.Value, ModuleAddr = i + 1 }));
            InputVisibility = InputList.Count > 0;
        }

        /// <summary>
        /// Copies a sensitivity change from the row with this guid to the device parameter with the
        /// same module and parameter address, but only for Analog_Input_Sensitivity. Sensitivity is
        /// set for a value of 0 and Sensitivity1 for any other value, so exactly one of the two
        /// flags is true. The value is then stored as SendValue.
        /// </summary>
        private void SensitivitySourceUpdateAction(string guid)
        {
            var Find = InputList.ToList().Find(x => x.SDK_Guid == guid);
            if (Find != null)
            {
                var ParamModel = EquipIP.MconsoleDev.Find(y => y.ModuleAddr == Find.ModuleAddr && y.ParamAddr == Find.ParamAddr);
                if (ParamModel != null)
                {
                    if(ParamModel.ModuleName == "Analog_Input_Sensitivity")
                    {
                        ParamModel.Value = Find.Value;
                        var InputListFind = InputList.ToList().Find(x => x.ModuleName == "Analog_Input_Sensitivity" && x.ModuleAddr == Find.ModuleAddr);
                        if(InputListFind != null)
                        {
                            InputListFind.Sensitivity = ParamModel.Value == 0 ? true : false;
                            InputListFind.Sensitivity1 = ParamModel.Value != 0 ? true : false;
                        }
                       
                        ParamModel.SendValue = Find.Value;
                    }
                }
            }
        }

        private void InputModeChangedAction(string Channel)
        {
            
            
            // Each input's section is hidden while its row is in mode 2 and shown otherwise, and
            // the other input's section is hidden.
            if (Channel == ConstHelper.Input1)
            {
                InputVisibility = InputList.FirstOrDefault(p=>p.ModuleAddr.ToString()== ConstHelper.INPUT_AMP1).Mode == 2 ? false : true;
                InputPowerVisibility = false;
            }
            else if (Channel == ConstHelper.Input2)
            {
                InputPowerVisibility = InputList.FirstOrDefault(p=>p.ModuleAddr.ToString()== ConstHelper.INPUT_AMP2).Mode == 2 ? false : true;
                InputVisibility = false;
            }
        }

        private void Gain_TextChangedEvent(string obj)
        {
            // Text that does not parse as a float is ignored, so nothing is stored or sent.
            if (!float.TryParse(obj, out float value)) return;
            GainValue.Gain.Value = value;
            Gain_ChangedEvent(obj);
        }

        /// <summary>
        /// Sends the value held in GainValue, not the string argument. It copies value and mute
        /// onto CurDevRel's main gain before sending, and returns without sending when there is no
        /// device relation or gain.
        /// </summary>
        private void Gain_ChangedEvent(string obj)
        {
            DevRelatedInfo rel = CurDevRel;
            if (rel == null || GainValue?.Gain == null) return;
            rel.MainGain.Value = GainValue.Gain.Value;
            rel.MainGain.Mute = GainValue.Gain.Mute;
            DevOperateRelevantMethod.Instance?.SendMainGain(rel);
        }

        /// <summary>
        /// System.Timers raises Elapsed on a thread-pool thread. Example: three slider moves before
        /// the next tick give three sends on the next three ticks, and the fourth tick finds the
        /// stack empty and stops the timer.
        /// </summary>
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            if (_sliderStack.Count > 0)
            {
                Gain_ChangedEvent(((ProGain)_sliderStack.Pop())?.Gain?.Value.ToString());
            }
            else
            {
                _sliderStack.Clear();
                _sliderTime.Enabled = false;
            }
        }

        public override void PresetLockParam_LockObjectChanged()
        {
            // Only lock entries whose key equals an input row's SDK_Guid are applied. Each one
            // copies its LockChecked onto that row, and all other entries are skipped.
            var keys = PresetLockParam.LockObject.Keys.Intersect(InputList.Select(o => o.SDK_Guid)).ToArray();
            if (keys.Length > 0) 
            {
                foreach (var item in PresetLockParam.LockObject)
                {
                    var key = keys.FirstOrDefault(x => x == item.Key); 
                    if (key != null)
                    { 
                        var model = InputList.FirstOrDefault(x => x.SDK_Guid == key); 
                        model.LockChecked = item.Value.LockChecked;
                    }
                }
            }
        }

        protected override void LanguageSwitching(string lang)
        {
        }
    }
}
