using Prism.Mvvm;

namespace Calvonia.Controls.Crl
{
    /// <summary>
    /// One entry of a coloured preset list: its text and its colour ("#RRGGBB").
    /// </summary>
    public class ColorItem : BindableBase
    {
        private string _text;
        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        private string _colorString;
        public string ColorString
        {
            get => _colorString;
            set => SetProperty(ref _colorString, value);
        }
    }
}
