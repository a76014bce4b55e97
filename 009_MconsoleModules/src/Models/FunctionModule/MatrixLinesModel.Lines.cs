using DevOperate;
using System.Collections.Generic;

namespace Mconsole.Modules.Models.FunctionModule
{
    public partial class MatrixLinesModel
    {
        private string _color;
        private string _title;
        private string _info;
        private bool _isVisible;

        /// <summary>The channel the line stands for, its width and its title colour.</summary>
        public string MixChaage { get; set; }
        public double Width { get; set; }
        public string TITLEColor { get; set; }
        public string Color { get => _color; set => SetProperty(ref _color, value); }
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Info { get => _info; set => SetProperty(ref _info, value); }
        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }
        /// <summary>The work modes offered on the line, by name.</summary>
        public Dictionary<string, ProWorkMode> WorkMode { get; set; }
    }
}
