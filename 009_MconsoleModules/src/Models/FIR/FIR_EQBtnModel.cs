/*
 * Groups the filter models shown under one button, identified by Key, with a bindable visibility
 * flag that starts as false. Peqs starts as an empty collection, and Key raises no change notice
 * when it is set.
 */
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FIR
{
    public class FIR_EQBtnModel : Prism.Mvvm.BindableBase
    {
        public string Key { get; set; }
        private ObservableCollection<FIR_EQModel> _peqs = new ObservableCollection<FIR_EQModel>();
        public ObservableCollection<FIR_EQModel> Peqs
        {
            get => _peqs;
            set
            {
                _peqs = value;
                this.RaisePropertyChanged();
            }
        }

        private bool _IsBtnVisable;

        public bool IsBtnVisable
        {
            get => _IsBtnVisable;
            set
            {
                _IsBtnVisable = value;
                this.RaisePropertyChanged();
            }
        }
    }
}
