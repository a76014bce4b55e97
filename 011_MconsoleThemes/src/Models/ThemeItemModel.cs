/*
 * Holds one theme entry for WPF binding: a named item with a color, a corner radius, a kind, a
 * value-type string and an untyped value, plus its child items in Params and its stored record in
 * DataDB. Name, Color, CornerRadius, ItemType, Params and Node notify bindings through Prism's
 * SetProperty, which raises PropertyChanged only when the new value differs. Value and IsSelect
 * instead raise their own events, VauleChanged and SelectedEvent, so listeners must subscribe to
 * those rather than to PropertyChanged.
 */
using AppHelper.Model;
using DevOperate;
using Mconsole.Themes.Service;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Themes.Models
{
    public class ThemeItemModel : BindableBase, ICloneable
    {
        private string _name;
        /// <summary>
        /// 参数名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        /// <summary>
        /// Code, Type and Value carry the Xaml attribute and raise no change notification; setting
        /// Value raises VauleChanged.
        /// </summary>
        [Xaml(XamlTypeEnum.Code)]
        public string Code { get; set; }
        /// <summary>
        /// 模块编码
        /// </summary>
        public string Module_Code { get; set; }
        public string Guid { get; set; }

        /// <summary>
        /// 主题编码
        /// </summary>
        public string Theme_Code { get; set; }
        private Color _color;
        /// <summary>
        /// 背景颜色
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set { SetProperty(ref _color, value); }
        }
        private CornerRadius _cornerRadius;
        /// <summary>
        /// 圆角
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return _cornerRadius; }
            set { SetProperty(ref _cornerRadius, value); }
        }
        private ThemeItem_Type _itemType;
        /// <summary>
        /// 选项类型，主题或参数
        /// </summary>
        public ThemeItem_Type ItemType
        {
            get { return _itemType; }
            set { SetProperty(ref _itemType, value); }
        }
        /// <summary>
        /// 当前选项值类型，Color，CornerRadius，string，integer，char，double，以及参数（首字母小写）
        /// </summary>
        [Xaml(XamlTypeEnum.Type)]
        public string Type { get; set; }
        private object _value;
        /// <summary>
        /// 当前选项的值
        /// </summary>
        [Xaml(XamlTypeEnum.Object)]
        public object Value
        {
            get { return _value; }
            // Fires VauleChanged on every assignment, even when the same value is set again. It
            // raises no PropertyChanged, so views bound to Value do not refresh from this setter.
            set
            {
                _value = value;
                VauleChangedInvoke();
            }
        }
        private ObservableCollection<ThemeItemModel> _params;
        /// <summary>
        /// 当前选项绑定参数
        /// </summary>
        public ObservableCollection<ThemeItemModel> Params
        {
            get { return _params; }
            set { SetProperty(ref _params, value); }
        }

        /// <summary>
        /// Raised from Value's setter.
        /// </summary>
        private void VauleChangedInvoke()
        {
            if (this.VauleChanged != null)
            {
                this.VauleChanged(this);
            }
        }
        /// <summary>
        /// 当前参数值被修改时触发
        /// </summary>
        public event Action<ThemeItemModel> VauleChanged;

        private bool _node;
        public bool Node
        {
            get { return _node; }
            set { SetProperty(ref _node, value); }
        }
        /// <summary>
        /// MemberwiseClone gives a shallow copy: the clone shares the same Params collection,
        /// DataDB object and Value reference, and its event fields still hold the original's
        /// subscribers. Edits to those shared objects therefore show in both copies.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        private bool _isSelect;
        public bool IsSelect
        {
            get
            {
                return _isSelect;
            }
            // Only a true assignment raises SelectedEvent, and it does so each time true is set,
            // even if the item was already selected. Setting false is silent, and no
            // PropertyChanged is raised either way.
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
        public ThemeParameter_DB DataDB { get; set; }
        public event Action<ThemeItemModel> SelectedEvent;
        public ThemeItemModel()
        {
        }
    }
}
