/*
 * Holds one amplifier input's settings for binding: GainValue, Vu, Chanel_Name, InputMode and
 * PhantomPower, each a device parameter object, along with the two collections InputModelList and
 * PhantomPowerList. Every setter goes through Prism's SetProperty, which raises a change
 * notification only when the new reference differs from the stored one. Replacing a whole object
 * therefore updates bindings, but changing a member inside an existing object raises nothing from
 * this class.
 */
using DevOperate;
using Mconsole.Commom.Models;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FunctionModule.AMP
{
   public partial class AMPInputSettingModel: BindableBase
    {
        private ProGain _gainValue;
        private ProVu _Vu;
        private ProChanel_Name_Set _chanel_Name;
        private ProInputMode _proInput;
        private ObservableCollection<ComboxItemLangUint> _InputModelList;
        private ProPhantomPower _proPhantomPower;
        private ObservableCollection<ComboxItemUInt16> _PhantomPowerList;

        public ProGain GainValue
        {
            get { return _gainValue; }
            set { SetProperty(ref _gainValue, value); }
        }

        public ProVu Vu
        {
            get { return _Vu; }
            set { SetProperty(ref _Vu, value); }
        }

        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { SetProperty(ref _chanel_Name, value); }
        }

        public ProInputMode InputMode
        {
            get { return _proInput; }
            set { SetProperty(ref _proInput, value); }
        }

        public ObservableCollection<ComboxItemLangUint> InputModelList
        {
            get { return _InputModelList; }
            set { SetProperty(ref _InputModelList, value); }
        }
        public ProPhantomPower PhantomPower
        {
            get { return _proPhantomPower; }
            set { SetProperty(ref _proPhantomPower, value); }
        }

        public ObservableCollection<ComboxItemUInt16> PhantomPowerList
        {
            get { return _PhantomPowerList; }
            set { SetProperty(ref _PhantomPowerList, value); }
        }
    }
}
