using System;
using System.Collections.Generic;
using System.Linq;
using DevOperate;
using Mconsole.Commom.Selector;
using System.Collections.ObjectModel;
using Mconsole.Commom.MVVM;
using Mconsole.Commom;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Input priority and switching view model; keeps the three selection lists and the visible
    /// switch combination in step with the selected mode.
    /// </summary>
    public class InPutProcessViewModel : ProcessViewModelBase
    {
        public InPutProcessViewModel()
        {
        }
        private string _primarySel;
        public string PrimarySel
        {
            get { return _primarySel; }
            set
            {
                _primarySel = value;
                RaisePropertyChanged();
            }
        }

        private string _secondarySel;
        public string SecondarySel
        {
            get { return _secondarySel; }
            set
            {
                _secondarySel = value;
                RaisePropertyChanged();
            }
        }

        private string _thirdSel;
        public string ThirdSel
        {
            get { return _thirdSel; }
            set
            {
                _thirdSel = value;
                RaisePropertyChanged();
            }
        }
        private ProPriority_Input _models;
        public ProPriority_Input Models
        {
            get { return _models; }
            set
            {
                _models = value;
                RaisePropertyChanged();
            }
        }
        private InputMode inputMode;
        /// <summary>
        /// The getter reads the stored configuration rather than the field, so the value survives
        /// restarts. It falls back to InPut_Mode_1 when the key is missing or is not an integer.
        /// </summary>
        public InputMode InputMode
        {
            set
            {
                inputMode = value;
                // Every assignment writes the enum's integer value to configuration immediately,
                // with no change notification raised.
                AppSettings.ConfigSet("inputMode", ((Int32)value).ToString());
            }
            get
            {
                if (AppSettings.ReadSetIfNone("inputMode"))
                {
                    var bl = int.TryParse(AppSettings.ConfigGet("inputMode"), out int inModel);
                    if (bl)
                        return (InputMode)inModel;
                    return InputMode.InPut_Mode_1;
                }
                else
                {
                    return InputMode.InPut_Mode_1;
                }
            }
        }
        private bool _modeVisible;

        public bool ModeVisible
        {
            get { return _modeVisible; }
            set { _modeVisible = value;RaisePropertyChanged(); }
        }
        private ObservableCollection<ComboxItem> CobList { get; set; }
        /// <summary>
        /// Decides which switch blocks show for a mode name. PriSwitch and InSwitch enable only the
        /// utility switch; an unknown name hides all blocks and hides the mode area.
        /// </summary>
        private void InputMode_ModeChanged(string obj)
        {
            // Visibility is set true first, then only OutSwitch and unknown names turn it back
            // off.
            this.ModeVisible = true;
            switch (obj)
            {
                case "OutSwitch":
                    this.Models.InPriority.IsOutswitch = false;
                    this.Models.InSwitch.IsOutswitch = true;
                    this.Models.UtilitySwitch.IsOutswitch = false;
                    ModeVisible = false;
                    break;
                case "PriSwitch":
                    this.Models.InPriority.IsOutswitch = false;
                    this.Models.InSwitch.IsOutswitch = false;
                    this.Models.UtilitySwitch.IsOutswitch = true;
                    break;
                case "InSwitch":
                    this.Models.InPriority.IsOutswitch = false;
                    this.Models.InSwitch.IsOutswitch = false;
                    this.Models.UtilitySwitch.IsOutswitch = true;
                    break;
                case "All":
                    this.Models.InPriority.IsOutswitch = true;
                    this.Models.InSwitch.IsOutswitch = true;
                    this.Models.UtilitySwitch.IsOutswitch = true;
                    break;
                default:
                    this.Models.InPriority.IsOutswitch = false;
                    this.Models.InSwitch.IsOutswitch = false;
                    this.Models.UtilitySwitch.IsOutswitch = false;
                    ModeVisible = false;
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ChangeMethod(string Channel)
        {
            // Applies priority changes only for this channel, then refreshes block visibility from
            // the new selection's name.
            if (Channel.Equals(MyName))
            {
                Models.CurPriemptiveValue = EventDispatcher.GetPriemptive(Channel);
                InputMode_ModeChanged(Models.CurPriemptiveValue.ContentName);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void CreateData()
        {
            // The lists must be built before they are bound to the blocks and selectors below.
            ProPriority_Input priority = new ProPriority_Input();
            priority.PriorityInputs = CreateComboxItemList();
            priority.InputSwitchItems = CreateComboxItemList(InputMode.InPut_Mode_3);
            priority.UtilitySwitchItems = CreateComboxItemList(InputMode.InPut_Mode_4);
            priority.InPriority.BindBlock = priority.PriorityInputs;
            priority.InSwitch.BindBlock = priority.InputSwitchItems;
            priority.UtilitySwitch.BindBlock = priority.UtilitySwitchItems;
            // Both the priority and input-switch selectors watch the input-switch list and write
            // into the utility list, while the utility selector affects only its own list.
            priority.InPriority.BindBlockChanged = new BindingListSelector(priority.InputSwitchItems) { IsSelf = false, Model = priority.UtilitySwitchItems };
            priority.InSwitch.BindBlockChanged = new BindingListSelector(priority.InputSwitchItems) { IsSelf = false, Model = priority.UtilitySwitchItems };
            priority.UtilitySwitch.BindBlockChanged = new BindingListSelector(priority.UtilitySwitchItems) { IsSelf = true };
            Models = priority;
            // This assignment persists ComboxMode to configuration every time CreateData runs.
            this.InputMode = Models.ComboxMode;
            EventDispatcher.CreatePriorityInput = ChangeMethod;
            EventDispatcher.CreateInputModeChanged = InputMode_ModeChanged;
            // Initial visibility comes from ProcessMess.InputEnum, not from the saved mode.
            InputMode_ModeChanged(ProcessMess.InputEnum.ToString());
        }
        /// <summary>
        /// One item per InAndUtility entry; Index matches the position in the full list.
        /// </summary>
        private ObservableCollection<ComboxItem> CreateComboxItemList()
        {
            var list = new ObservableCollection<ComboxItem>();
            for (int i = 0; i < ProcessMess.InAndUtility.Count; i++)
            {
                list.Add(new ComboxItem() { Index = i, Value = ProcessMess.InAndUtility[i].ParamDisEnum.Description(),ContentName= ProcessMess.InAndUtility[i].ParamDisEnum.ToString() });
            }
            return list;
        }
        /// <summary>
        /// Mode 3 omits PriorityInput, and any other mode also omits InputSwitch. Index is
        /// renumbered from zero within the filtered list, so it no longer matches InAndUtility
        /// positions.
        /// </summary>
        private ObservableCollection<ComboxItem> CreateComboxItemList(InputMode modemess)
        {
            var list = new ObservableCollection<ComboxItem>();
            List<ParamModel> models = new List<ParamModel>();
            if (modemess==InputMode.InPut_Mode_3)
            {
                models = ProcessMess.InAndUtility.Where(p => !p.ParamDisEnum.Equals(Enum_param_InPut.PriorityInput)).ToList();
            }
            else
            {
                models = ProcessMess.InAndUtility.Where(p => !p.ParamDisEnum.Equals(Enum_param_InPut.PriorityInput)&&!p.ParamDisEnum.Equals(Enum_param_InPut.InputSwitch)).ToList();
            }
            for (int i = 0; i < models.Count; i++)
            {
                list.Add(new ComboxItem() { Index = i, Value = models[i].ParamDisEnum.Description(), ContentName = models[i].ParamDisEnum.ToString() });
            }
            return list;
        }
    }
}
