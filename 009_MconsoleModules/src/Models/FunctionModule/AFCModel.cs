/*
 * Holds the state of a feedback-control panel: the channel name set, the feedback detection
 * switch, the feedback level, and three selection flags kept for the view. Every setter stores the
 * value and then raises RaisePropertyChanged with its own property name, even when the value does
 * not change.
 */
using DevOperate;
using System;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class AFCModel : FunctionModelBase
    {
        /// <summary>
        /// Setting this flag only raises the notification; no other property in the class reads it.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// 预留是否选中状态，为上下限赋值提供方便
        /// </summary>
        public bool IsSelected { get => _isSelected; set { _isSelected = value; RaisePropertyChanged(nameof(IsSelected)); } }

        public event Action<string, AFCModel> ChangedEvent;

        /// <summary>The channel key the panel finds this model under.</summary>
        public string Bindingkey { get; set; }

        private ProChanel_Name_Set _chanel_Name;
        /// <summary>
        /// 通道名称设置
        /// </summary>
        public ProChanel_Name_Set Chanel_Name
        {
            get => _chanel_Name;
            set { _chanel_Name = value; RaisePropertyChanged(nameof(Chanel_Name)); }
        }
        /// <summary>
        /// The detection switch and the level are held as separate objects, and neither setter
        /// changes the other.
        /// </summary>
        private ProFeedBack _feedBack;
        /// <summary>
        /// 反馈检测启动
        /// </summary>
        public ProFeedBack FeedBack
        {
            get => _feedBack;
            set { _feedBack = value; RaisePropertyChanged(nameof(FeedBack)); }
        }
        private ProFeedBackLevel _feedBackLevel;
        /// <summary>
        /// 反馈级别切换
        /// </summary>
        public ProFeedBackLevel FeedBackLevel
        {
            get => _feedBackLevel;
            set { _feedBackLevel = value; RaisePropertyChanged(nameof(FeedBackLevel)); }
        }

        /// <summary>
        /// The two level flags are independent setters, so nothing here stops both from being true
        /// at the same time.
        /// </summary>
        private bool _isLevel1Selected;
        /// <summary>
        /// 预留选中状态，为勾选切换提供方便
        /// </summary>
        public bool IsLevel1Selected { get => _isLevel1Selected; set { _isLevel1Selected = value; RaisePropertyChanged(nameof(IsLevel1Selected)); } }
        private bool _isLevel2Selected;
        /// <summary>
        /// 预留选中状态，为勾选切换提供方便
        /// </summary>
        public bool IsLevel2Selected { get => _isLevel2Selected; set { _isLevel2Selected = value; RaisePropertyChanged(nameof(IsLevel2Selected)); } }

    }
}
