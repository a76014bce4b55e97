/*
 * A ToggleButton that adds a corner radius and selected-state brushes as dependency properties,
 * registered in the static constructor, which also points the default style key at SwitchButton so
 * a style keyed to this type is used instead of the ToggleButton one.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Mconsole.Controls.Crl
{
    public class SwitchButton : ToggleButton
    {
        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty SelectedForegroundProperty;
        public static readonly DependencyProperty SelectedBackgroundProperty;
        /// <summary>
        /// This field is registered under the name SelectedBorderBrush, which is the name XAML and
        /// bindings see.
        /// </summary>
        public static readonly DependencyProperty BorderBrushgroundProperty;

        static SwitchButton()
        {
            // No metadata is passed, so CornerRadius defaults to zero and the three brushes
            // default to null.
            CornerRadiusProperty =
                DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(SwitchButton));
            SelectedForegroundProperty =
                DependencyProperty.Register("SelectedForeground", typeof(Brush), typeof(SwitchButton));
            SelectedBackgroundProperty =
                DependencyProperty.Register("SelectedBackground", typeof(Brush), typeof(SwitchButton));
            BorderBrushgroundProperty =
               DependencyProperty.Register("SelectedBorderBrush", typeof(Brush), typeof(SwitchButton));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SwitchButton),
                new FrameworkPropertyMetadata(typeof(SwitchButton)));
        }

        /// <summary>
        /// XAML and bindings set the dependency property directly, skipping these wrappers, so
        /// logic added to a setter would not run.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public Brush SelectedForeground
        {
            get { return (Brush)GetValue(SelectedForegroundProperty); }
            set { SetValue(SelectedForegroundProperty, value); }
        }

        public Brush SelectedBackground
        {
            get { return (Brush)GetValue(SelectedBackgroundProperty); }
            set { SetValue(SelectedBackgroundProperty, value); }
        }

        public Brush SelectedBorderBrush
        {
            get { return (Brush)GetValue(BorderBrushgroundProperty); }
            set { SetValue(BorderBrushgroundProperty, value); }
        }
    }
}
