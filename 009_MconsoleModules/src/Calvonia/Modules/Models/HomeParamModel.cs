/*
 * Holds two strings for the home screen, LogoMag and GainPath, each raising PropertyChanged
 * through SetProperty only when the new value differs.
 */
using Prism.Commands;
using Prism.Mvvm;

namespace Calvonia.Modules.Models
{
    public class HomeParamModel : BindableBase
    {
        private string _logoMag;
        public string LogoMag
        {
            get { return _logoMag; }
            set { SetProperty(ref _logoMag, value); }
        }
        private string _gainPath;
        public string GainPath
        {
            get { return _gainPath; }
            set { SetProperty(ref _gainPath, value); }
        }
    }
}
