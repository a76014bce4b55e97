/*
 * Bindable state for one preset slot: a string Index, a Brush for its rectangle, a lock flag and
 * display text. Each raises PropertyChanged through Prism's SetProperty only when the new value
 * differs from the stored one.
 */
using Prism.Mvvm;
using System.Windows.Media;

namespace Mconsole.Modules.Models.Win
{
    public class DevPresetsModel : BindableBase
    {
        private string _index;

        public string Index
        {
            get { return _index; }
            set { SetProperty(ref _index, value); }
        }
        private Brush _rectbrush;

        public Brush RectBrush
        {
            get { return _rectbrush; }
            set { SetProperty(ref _rectbrush, value); }
        }
        private bool _islock;

        public bool IsLock
        {
            get { return _islock; }
            set { SetProperty(ref _islock, value); }
        }

        private string _text;

        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }
    }
}
