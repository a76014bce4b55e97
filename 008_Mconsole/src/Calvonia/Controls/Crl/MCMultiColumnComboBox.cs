/*
 * Defines a WPF ComboBox subclass whose visual settings (corner radius, watermark text, drop-down
 * background, toggle-button and border brushes, column count, and a selection flag) are dependency
 * properties, so XAML, styles and bindings can set them and a control template can bind to them.
 * The static constructor points the default style key at this type, so WPF applies this type's
 * theme style instead of the plain ComboBox style. Each CLR property reads and writes the
 * dependency property store through GetValue and SetValue.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Calvonia.Controls.Crl
{
    /// <summary>
    /// 多列
    /// </summary>
    public class MCMultiColumnComboBox : ComboBox
    {
        #region 依赖属性
        /// <summary>
        /// Both are registered without metadata, so CornerRadius defaults to an all-zero radius and
        /// Watermark to null until something sets them.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(MCMultiColumnComboBox));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(MCMultiColumnComboBox));

        /// <summary>
        /// Colour.FromArgb(255, 255, 255, 255) is fully opaque white, used as the drop-down
        /// background when nothing overrides it.
        /// </summary>
        public static readonly DependencyProperty ComBoxItemPanelBackgroundProperty = DependencyProperty.Register(nameof(ComBoxItemPanelBackground), typeof(Brush), typeof(MCMultiColumnComboBox), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 255, 255, 255))));
        /// <summary>
        /// Defaults to the opaque colour with red 238, green 121 and blue 111.
        /// </summary>
        public static readonly DependencyProperty ToggleButtonColorProperty = DependencyProperty.Register(nameof(ToggleButtonColor), typeof(Brush), typeof(MCMultiColumnComboBox), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 238, 121, 111))));
        /// <summary>
        /// FromRgb sets alpha to 255, so this default border brush is opaque light grey.
        /// </summary>
        public static readonly DependencyProperty DefaultBorderBrushProperty = DependencyProperty.Register(nameof(DefaultBorderBrush), typeof(Brush), typeof(MCMultiColumnComboBox), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(217, 217, 217))));
        /// <summary>
        /// Defaults to 4, and no validation callback is registered, so zero or negative values are
        /// stored as given.
        /// </summary>
        public static readonly DependencyProperty ItemColumnsProperty = DependencyProperty.Register(nameof(ItemColumns), typeof(int), typeof(MCMultiColumnComboBox), new FrameworkPropertyMetadata(4));
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsSelectEnableProperty = DependencyProperty.Register(nameof(IsSelectEnable), typeof(bool), typeof(MCMultiColumnComboBox), new FrameworkPropertyMetadata(false));


        #endregion
        static MCMultiColumnComboBox()
        {
            // Without this override, the control would fall back to the ComboBox style and
            // template, and none of the properties below would be shown by any template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCMultiColumnComboBox), new FrameworkPropertyMetadata(typeof(MCMultiColumnComboBox)));
        }
        public MCMultiColumnComboBox()
        {
        }

        private void MCMultiColumnComboBox_DropDownClosed(object sender, EventArgs e)
        {
        }

        private void MCMultiColumnComboBox_DropDownOpened(object sender, EventArgs e)
        {
        }
        #region 辅助方法
        private FrameworkElement FindParentContainer(DependencyObject child)
        {
            return null;
        }
        #endregion
        #region Ammends

        public System.Windows.CornerRadius CornerRadius
        {
            // Unboxes whatever the value precedence yields: a local value, a style setter, or the
            // all-zero default.
            get { return (System.Windows.CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }




        /// <summary>
        /// 水印&提示
        /// </summary>
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }


        /// <summary>
        /// 下拉背景
        /// </summary>
        public System.Windows.Media.Brush ComBoxItemPanelBackground
        {
            get { return (System.Windows.Media.Brush)GetValue(ComBoxItemPanelBackgroundProperty); }
            set { SetValue(ComBoxItemPanelBackgroundProperty, value); }
        }


        /// <summary>
        /// 按钮焦点颜色
        /// </summary>
        public System.Windows.Media.Brush ToggleButtonColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ToggleButtonColorProperty); }
            set { SetValue(ToggleButtonColorProperty, value); }
        }
        /// <summary>
        /// 边框颜色
        /// </summary>
        public System.Windows.Media.Brush DefaultBorderBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(DefaultBorderBrushProperty); }
            set { SetValue(DefaultBorderBrushProperty, value); }
        }


        /// <summary>
        /// 列
        /// </summary>
        public int ItemColumns
        {
            // Returns 4 until a local value, style or binding supplies another number.
            get { return (int)GetValue(ItemColumnsProperty); }
            set { SetValue(ItemColumnsProperty, value); }
        }


        /// <summary>
        /// 选项全部可用或指定可用
        /// </summary>
        public bool IsSelectEnable
        {
            // Returns false until a local value, style or binding sets it.
            get { return (bool)GetValue(IsSelectEnableProperty); }
            set { SetValue(IsSelectEnableProperty, value); }
        }
        #endregion
    }
}
