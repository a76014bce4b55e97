/*
 * A bindable FIR combo box row: a display name, a value string and a tap count, each raising
 * change notification when set.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.ViewModels
{
    public class FirComboxItemStr : BindableBase
    {
        private string _proname;
        private string _value;
        private int _taps;
        public string ProName { get => _proname; set => SetProperty(ref _proname, value); }
        public string Value { get => _value; set => SetProperty(ref _value, value); }
        public int Taps { get => _taps; set => SetProperty(ref _taps, value); }
    }
}
