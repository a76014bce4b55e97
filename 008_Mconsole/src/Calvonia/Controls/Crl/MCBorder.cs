/*
 * A content control that takes its look from a default style keyed by its own type, and adds two
 * dependency properties, IsInnerCorner and CornerRadius, for that style or for bindings to set;
 * changes to CornerRadius go to a static callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Calvonia.Controls.Crl
{
    /// <summary>
    /// 自定义边框
    /// </summary>
    public class MCBorder : ContentControl
    {
        /// <summary>
        /// 内部（子）元素圆角
        /// </summary>
        public static readonly DependencyProperty IsInnerCornerProperty =
            DependencyProperty.Register(
                name: "IsInnerCorner",
                propertyType: typeof(bool),
                ownerType: typeof(MCBorder),
                typeMetadata: new PropertyMetadata(defaultValue: false));
        /// <summary>
        /// This CLR wrapper sits over IsInnerCornerProperty, but XAML and bindings call SetValue
        /// directly, so any extra logic added here would be skipped for those callers.
        /// </summary>
        public bool IsInnerCorner
        {
            get { return (bool)GetValue(IsInnerCornerProperty); }
            set { SetValue(IsInnerCornerProperty, value); }
        }
        private RowDefinition _rowTitle;
        /// <summary>
        /// 标题栏
        /// </summary>
        public RowDefinition rowTitle { get { return null; } }
        /// <summary>
        /// 内部元素绘制
        /// </summary>
        private Path _pathContent;
        public Path pathContent { get { return null; } }
        /// <summary>
        /// 边框绘制
        /// </summary>
        private Path _path;
        public Path path { get { return null; } }
        /// <summary>
        /// Runs once for the type. Overriding DefaultStyleKey makes WPF look up a theme style keyed
        /// by typeof(MCBorder) instead of the ContentControl style; without it the control renders
        /// as a plain ContentControl.
        /// </summary>
        static MCBorder()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                forType: typeof(MCBorder),
                typeMetadata: new FrameworkPropertyMetadata(typeof(MCBorder)));
        }
        public MCBorder()
        {
        }
        /// <summary>
        /// 自定义绘制
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {

        }

        /// <summary>
        /// 圆角
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                name: nameof(CornerRadius),
                propertyType: typeof(CornerRadius),
                ownerType: typeof(MCBorder),
                typeMetadata: new PropertyMetadata(
                    defaultValue: new CornerRadius(0),
                    propertyChangedCallback: OnCornerRadiusChange));
        /// <summary>
        /// The default CornerRadius(0) gives square corners on all four sides. OnCornerRadiusChange
        /// receives the old and new values whenever an assignment actually changes the value.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        private static void OnCornerRadiusChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        private void MyGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        private static void DrawBorder(MCBorder border)
        {
        }
    }
}
