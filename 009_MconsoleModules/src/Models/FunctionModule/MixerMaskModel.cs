using Prism.Mvvm;
using System.Windows.Media;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 矩阵模块辅助实体类（遮罩层）
    /// </summary>
    public class MixerMaskModel:BindableBase
    {
        /// <summary>
        /// Mute state and highlight brush for one mask-layer button.
        /// </summary>
        bool _isMute;
        Brush _selectedbackground;
        public bool IsMute { get => _isMute; set => _isMute = value; }
        /// <summary>
        /// BtnName is a plain auto-property with no notification.
        /// </summary>
        public string BtnName { get; set; }

        public Brush SelectedBackground { get => _selectedbackground; set =>_selectedbackground=value; }

        private string _mute;
        /// <summary>Mask slot number (from 0), its state ("On"/"Off") and whether it is picked.</summary>
        public int Num { get; set; }
        public string Mute { get => _mute; set => SetProperty(ref _mute, value); }
        public bool IsCheck { get; set; }
    }
}
