namespace Mconsole.Modules.Models.Meeting
{
    public partial class MeetingMenuBase
    {
        bool _isSelected;
        /// <summary>The item's binding is on (its device paired alone).</summary>
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

        bool _isPartialSelected;
        public bool IsPartialSelected { get => _isPartialSelected; set => SetProperty(ref _isPartialSelected, value); }

        string _menuText;
        /// <summary>The action the item offers next (绑定 / 解绑 / 无线连接).</summary>
        public string MenuText { get => _menuText; set => SetProperty(ref _menuText, value); }
    }
}
