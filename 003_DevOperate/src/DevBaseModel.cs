/*
 * Base for bindable models on Prism's BindableBase. SetValue assigns a field and raises
 * PropertyChanged only when the value differs, returning whether it changed. CallerMemberName
 * fills in the calling property's name.
 */
using AppHelper;
using Prism.Mvvm;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DevOperate
{
    [ComVisible(true)]
    public class DevBaseModel : BindableBase
    {
        private string _channal;
        /// <summary>
        /// Plain property that never raises PropertyChanged.
        /// </summary>
        public string Channal { get => _channal; set => _channal = value; }

        /// <summary>
        /// 赋值并在值改变时通知
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return SetProperty(ref field, value, propertyName);
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
