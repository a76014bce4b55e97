/*
 * A ToggleButton that adds CornerRadius and DefaultBorderBrush properties and uses the default
 * style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Mconsole.Controls.Crl
{
    public class MCToggleButton : ToggleButton
    {
        /// <summary>
        /// Both properties are registered without metadata, so CornerRadius defaults to all-zero
        /// corners and DefaultBorderBrush to null until a style or caller sets them.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(MCToggleButton));

        public static readonly DependencyProperty DefaultBorderBrushProperty =
            DependencyProperty.Register("DefaultBorderBrush", typeof(Brush), typeof(MCToggleButton));
        static MCToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCToggleButton), new FrameworkPropertyMetadata(typeof(MCToggleButton)));
        }
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Brush DefaultBorderBrush { get => (Brush)GetValue(DefaultBorderBrushProperty); set => SetValue(DefaultBorderBrushProperty, value); }
    }
}
