/*
 * A named, indexed list row whose IsEnabled tick raises change notification; Name and Index are
 * plain properties without notification.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.ViewModels
{
    public class SelectableItem:BindableBase
    {
        private bool _isEnabled;
        public bool IsEnabled
        {
            get { return this._isEnabled; }
            set { SetProperty(ref _isEnabled , value); }
        }

        public string Name { get; set; }

        public int Index { get; set; }

    }
}
