/*
 * Bindable state for a meeting menu's title bar: localisation keys paired with display texts,
 * pairing mode, an enable flag, a progress bar, text colour and the preset group selection. It
 * also holds a list of device codes that starts empty rather than null. Each property notifies
 * through SetProperty except that list.
 */
using DevOperate;
using Mconsole.Commom.Attributes;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Windows.Media;

namespace Mconsole.Modules.Models.Meeting
{
    public partial class MeetingMenuBase:BindableBase
    {




        #region TitleBar

        string _titlekey;

        /// <summary>
        /// 标题
        /// </summary>
        public string titleKey { get =>_titlekey; set => SetProperty(ref _titlekey, value); }

        string _name;
        [LanguageAttribute]
        public string Name { get => _name; set => SetProperty(ref _name, value); }


        /// <summary>
        /// Keys and texts come in pairs (TipsKey/TipsText, PBKey/PBText, GroupKey/GroupText).
        /// Nothing in this class copies a key into its text, so the caller sets both.
        /// </summary>
        string _tipskey;
        public string TipsKey { get => _tipskey; set => SetProperty(ref _tipskey, value); }


        string _tipsText;
        [LanguageAttribute]
        public string TipsText { get => _tipsText; set => SetProperty(ref _tipsText, value); }

        string _pbkey;
        public string PBKey { get => _pbkey; set => SetProperty(ref _pbkey, value); }


        string _pbText;
        [LanguageAttribute]
        public string PBText { get => _pbText; set => SetProperty(ref _pbText, value); }

        string _module;

        public string Module { get => _module; set => SetProperty(ref _module, value); }

        PairMode _mode;


        /// <summary>
        /// Mode holds a PairMode; setting it does not call MeetingHelper.PairModeChanged, which is
        /// the separate static path for announcing mode changes.
        /// </summary>
        public PairMode Mode { get => _mode; set => SetProperty(ref _mode, value); }

        bool _isEnabled;

        public bool IsEnabled { get => _isEnabled; set => SetProperty(ref _isEnabled, value); }

        bool _showProgressBar;

        public bool ShowProgressBar { get => _showProgressBar; set => SetProperty(ref _showProgressBar, value); }

        /// <summary>
        /// This flag starts true, while the other flags start false.
        /// </summary>
        bool _EnabledProgressBar = true;
        public bool EnabledProgressBar { get => _EnabledProgressBar; set => SetProperty(ref _EnabledProgressBar, value); }

        /// <summary>
        /// ProgressBarValue is a double with no range check in this class.
        /// </summary>
        double _progressBarValue;
        public double ProgressBarValue { get => _progressBarValue; set => SetProperty(ref _progressBarValue, value); }

        Brush _textColor;
        public Brush TextColor { get => _textColor; set => SetProperty(ref _textColor, value); }

        bool _showComboBox;

        public bool ShowComboBox { get => _showComboBox; set => SetProperty(ref _showComboBox, value); }


        string _groupkey;
        /// <summary>
        /// 预设组名称KEY
        /// </summary>
        public string GroupKey { get => _groupkey; set => SetProperty(ref _groupkey, value); }

        /// <summary>
        /// Defaults to a non-empty value, so a group text is shown before any preset group is
        /// selected.
        /// </summary>
        string _groupText = "lang_noPresetGroupSelected";

        /// <summary>
        /// 预设组名称
        /// </summary>
        [LanguageAttribute]
        public string GroupText { get => _groupText; set => SetProperty(ref _groupText, value); }





        /// <summary>
        /// GroupNo is kept as a string and starts at "0", not null.
        /// </summary>
        string _groupNo = "0";

        /// <summary>
        /// 预设组的编号 
        /// </summary>
        public string GroupNo { get => _groupNo; set => SetProperty(ref _groupNo, value); }

        #endregion

        /// <summary>
        /// 菜单所对应的设备编码
        /// </summary>
        public List<devcode> devcode { get; set; } = new List<devcode>();
    }
}
