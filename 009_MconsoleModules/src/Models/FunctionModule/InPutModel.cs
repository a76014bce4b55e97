/*
 * Binding model for one input channel: it holds device parameter objects for gain, channel name,
 * priority input source and input mode, plus the option lists and enable flags a view needs for up
 * to three source selectors. Every public property goes through Prism's SetProperty, so assigning
 * a value equal to the current one raises no PropertyChanged.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Models;
using Mconsole.RBAC.Models;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class InPutModel : BindableBase
    {
        private ProGain _gainValue;
        /// <summary>
        /// 名称
        /// </summary>
        private ProChanel_Name_Set _chanel_Name;
        private ProPriority_Input _inputSource;
        private ProInputMode _inputMode;
        public ProGain GainValue { get => _gainValue; set => SetProperty(ref _gainValue, value); }
        public ProChanel_Name_Set Chanel_Name { get => _chanel_Name; set => SetProperty(ref _chanel_Name, value); }
        public ProPriority_Input InputSource { get => _inputSource; set => SetProperty(ref _inputSource, value); }
        public ProInputMode InputMode { get => _inputMode; set => SetProperty(ref _inputMode, value); }

        /// <summary>
        /// 值有改变事件
        /// </summary>
        public event Action<InPutModel> ValueChangeEvent;

        private bool _isSelectEnablePrimarySel;
        private bool _isSelectEnableThirdSel;
        private bool _isSelectEnableSecondarySel;

        /// <summary>
        /// Three selection-enable flags, one per selector level (primary, secondary, third); each
        /// is an independent bool and nothing in this class keeps them consistent with one another.
        /// </summary>
        public bool IsSelectEnablePrimarySel
        {
            get => _isSelectEnablePrimarySel;
            set => SetProperty(ref _isSelectEnablePrimarySel, value);
        }

        public bool IsSelectEnableThirdSel { get => _isSelectEnableThirdSel; set => SetProperty(ref _isSelectEnableThirdSel, value); }
        public bool IsSelectEnableSecondarySel { get => _isSelectEnableSecondarySel; set => SetProperty(ref _isSelectEnableSecondarySel, value); }


        /// <summary>
        /// Setting a new collection notifies bindings through SetProperty, while adding or removing
        /// items is signalled only by the collection's own CollectionChanged.
        /// </summary>
        private ObservableCollection<ComboxIsEnableItem> _cobList;

        public ObservableCollection<ComboxIsEnableItem> CobList { get => _cobList; set => SetProperty(ref _cobList, value); }

        private ObservableCollection<ComboxIsEnableItem> _alternateCobList;

        public ObservableCollection<ComboxIsEnableItem> AlternateCobList { get => _alternateCobList; set => SetProperty(ref _alternateCobList, value); }

        private ObservableCollection<ComboxIsEnableItem> _thirdSelCobList;

        public ObservableCollection<ComboxIsEnableItem> ThirdSelCobList { get => _thirdSelCobList; set => SetProperty(ref _thirdSelCobList, value); }

        private ObservableCollection<ComboxItemLangUint> _InputModeList;
        public ObservableCollection<ComboxItemLangUint> InputModeList { get => _InputModeList; set => SetProperty(ref _InputModeList, value); }

        /// <summary>
        /// Kept apart from InputMode although both share a type; the class never copies one into
        /// the other, so any syncing must happen where they are assigned.
        /// </summary>
        private ProInputMode _selectMode;

        public ProInputMode SelectMode { get => _selectMode; set => SetProperty(ref _selectMode, value); }

        private bool _TestSignal;

        public bool TestSignal { get => _TestSignal; set => SetProperty(ref _TestSignal, value); }
        private bool _ThirdSelVisible;

        /// <summary>
        /// Tracked independently of IsSelectEnableThirdSel, so hiding the third selector does not
        /// clear its enable flag.
        /// </summary>
        public bool ThirdSelVisible { get => _ThirdSelVisible; set => SetProperty(ref _ThirdSelVisible, value); }

        private bool _isSelect;

        public bool IsSelect { get => _isSelect; set => SetProperty(ref _isSelect, value); }

        private event Action<string> ChannelSelected_Event;
    }
}
