/*
 * Holds the display and selection state of one function button and turns a click into a request
 * for its panel. ClickCommand is built on first read and runs Click_Event. Click_Event does
 * nothing while BtnIsSelect is true and otherwise raises FunctionViewChangedEvent with this
 * instance, leaving the subscriber to switch the view and update selection. Most properties notify
 * bindings through SetProperty, but Key, ViewName and ChannelType are plain auto-properties that
 * raise no change notification.
 */
using DevOperate;
using Calvonia.Controls.Crl;
using Mconsole.Controls.Crl;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Calvonia.Modules.Models.Home
{
    /// <summary>
    /// 二级菜单功能点击Btn
    /// </summary>
    public class FunctionViewModel : BindableBase
    {
        #region 被选中状态属性/触发方法
        /// <summary>
        /// Starts false, so a new button begins unselected and its first click is passed on to
        /// subscribers.
        /// </summary>
        private bool _btnIsSelect = false;
        public bool BtnIsSelect
        {
            get { return _btnIsSelect; }
            set { SetProperty(ref _btnIsSelect, value); }
        }


        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }

        public event Action<FunctionViewModel> SelectChangeEvent;
        private void SelectChangeInvoke()
        {
            this.SelectChangeEvent?.Invoke(this);
        }
        #endregion

        #region 页面变化切换属性方法
        private DelegateCommand _clickCommand;
        /// <summary>
        /// Read-only; the command is created on first access and runs Click_Event.
        /// </summary>
        public DelegateCommand ClickCommand
        {
            get { return _clickCommand ?? (_clickCommand = new DelegateCommand(Click_Event)); }
        }
        private string _btnContent;
        public string BtnContent
        {
            get { return _btnContent; }
            set { SetProperty(ref _btnContent, value);}
        }
        private string _BtnKey;
        public string BtnKey
        {
            get { return _BtnKey; }
            set { SetProperty(ref _BtnKey, value); }
        }
        /// <summary>
        /// Defaults to TrapezoidLeft and ColorType to 0 unless the creator sets other values.
        /// </summary>
        private BtnTypeEnum _BtnType = BtnTypeEnum.TrapezoidLeft;
        public BtnTypeEnum BtnType
        {
            get { return _BtnType; }
            set { SetProperty(ref _BtnType, value); }
        }
        private int _colorType = 0;
        public int ColorType
        {
            get { return _colorType; }
            set { SetProperty(ref _colorType, value); }
        }
        private bool _isArrow = false;
        public bool IsArrow
        {
            get { return _isArrow; }
            set { SetProperty(ref _isArrow, value); }
        }
        /// <summary>
        /// Holds a WPF Control instance, so a view bound to it shows whatever control is assigned.
        /// </summary>
        private Control _functionView;
        public Control FunctionView
        {
            get { return _functionView; }
            set { SetProperty(ref _functionView, value);}
        }
        private bool _isShow;
        public bool IsShow
        {
            get { return _isShow; }
            set { SetProperty(ref _isShow, value); }
        }
        public string Key { get; set; }
        /// <summary>The panel the bar shows when picked (its row's view_path).</summary>
        public string ViewName { get; set; }
        private string _code = "";
        public string Code
        {
            get { return _code; }
            set { SetProperty(ref _code, value); }
        }

        public Enum_Channel_Type ChannelType { get; set; } = Enum_Channel_Type.AUD_STD;
        public event Action<FunctionViewModel> FunctionViewChangedEvent;
        private void Click_Event()
        {
            // Clicking the button that is already selected is ignored, so subscribers are not
            // asked to reload the panel already showing.
            if (this.BtnIsSelect) return;
            this.FunctionViewChangedEvent?.Invoke(this);
        }
        #endregion
    }
}
