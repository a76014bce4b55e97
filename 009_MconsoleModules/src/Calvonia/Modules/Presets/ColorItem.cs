using Prism.Mvvm;

namespace Calvonia.Modules
{
    /// <summary>
    /// One slot of the device preset window: its number, colour, name, whether it holds a preset,
    /// whether it is locked, and the time its preset keeps; also one file of a preset file list.
    /// </summary>
    public class ColorItem : BindableBase
    {
        private string _color;
        private string _name;
        private bool _state;
        private bool _isLock;

        public int Index { get; set; }

        public string Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public bool State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        public bool IsLock
        {
            get => _isLock;
            set => SetProperty(ref _isLock, value);
        }

        public uint LightTime { get; set; }

        /// <summary>The text a preset file list shows: the name.</summary>
        public string Text
        {
            get => Name;
            set => Name = value;
        }

        /// <summary>The colour ("#RRGGBB") a preset file list shows it in.</summary>
        public string ColorString
        {
            get => Color;
            set => Color = value;
        }
    }
}
