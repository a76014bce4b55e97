using AppHelper;
using Prism.Mvvm;
using System.Runtime.InteropServices;

namespace DevOperate
{
    /// <summary>
    /// ComVisible(true) exposes this public type to COM, whatever the assembly-level setting.
    /// </summary>
    [ComVisible(true)]
    public class DevBaseModel : BindableBase
    {
        private string _channal;
        public string Channal { get => _channal; set => _channal = value; }
    }
}
