/*
 * Holds one theme for WPF binding: its name, enabled and editable flags, its list of
 * ThemeItemModel parameters, its code and Guid, and the stored Themes_DB record. Notifying
 * properties go through Prism's SetProperty, while selection is reported through SelectedEvent
 * rather than PropertyChanged.
 */
using AppHelper.Model;
using DevOperate;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace Mconsole.Themes.Models
{
    public class ThemeModel : BindableBase,ICloneable
    {
        private string _name;
        /// <summary>
        /// 主题名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        private bool _enable;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable
        {
            get { return _enable; }
            set { SetProperty(ref _enable, value); }
        }
        private bool _editable;
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool Editable
        {
            get { return _editable; }
            set { SetProperty(ref _editable, value); }
        }
        private ObservableCollection<ThemeItemModel> _themeParams;
        /// <summary>
        /// 主题参数
        /// </summary>
        public ObservableCollection<ThemeItemModel> ThemeParams
        {
            get { return _themeParams; }
            set { SetProperty(ref _themeParams, value); }
        }
        /// <summary>
        /// 编码
        /// </summary>
        public string Code { get; set; }
        private bool _isSelect;
        public bool IsSelect
        {
            get
            {
                return _isSelect;
            }
            // Raises SelectedEvent on every true assignment, repeated ones included. False only
            // clears the flag, and bindings to IsSelect are not notified.
            set
            {
                _isSelect = value;
                if (value)
                {
                    if (this.SelectedEvent != null)
                    {
                        this.SelectedEvent(this);
                    }
                }
            }
        }
        public event Action<ThemeModel> SelectedEvent;
        public string Guid { get; set; }
        public Themes_DB DataDB { get; set; }
        /// <summary>
        /// Shallow copy: the clone shares the same ThemeParams collection and DataDB, and it keeps
        /// the original's SelectedEvent subscribers.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
