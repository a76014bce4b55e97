/*
 * A button and a check box that extend the stock WPF controls with dependency properties for their
 * templates to bind to: a corner radius and an inner-corner flag on the button, and an icon
 * geometry with its size on the check box. Each class sets its default style key in a static
 * constructor, so a theme style specific to that type is applied.
 */
using Mconsole.Controls.Helper;
using System.Windows;
using System.Windows.Media;

namespace Calvonia.Controls.Crl 
{
    public class MCButton : System.Windows.Controls.Button
    {
        /// <summary>
        /// The FrameworkPropertyMetadata has no options, so a change does not by itself trigger
        /// measure or render; only template bindings react to it.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
           DependencyProperty.Register(
               name: nameof(CornerRadius),
               propertyType: typeof(CornerRadius),
               ownerType: typeof(MCButton),
               typeMetadata: new FrameworkPropertyMetadata(
                   defaultValue: new CornerRadius(0)));
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        public static readonly DependencyProperty IsInnerCornerProperty = DependencyProperty.Register(name: nameof(IsInnerCorner), propertyType: typeof(bool), ownerType: typeof(MCButton), typeMetadata: new PropertyMetadata(defaultValue: false));
        public bool IsInnerCorner
        {
            get { return (bool)GetValue(IsInnerCornerProperty); }
            set { SetValue(IsInnerCornerProperty, value); }
        }
        static MCButton()
        {
            // The theme style for MCButton is looked up by its type, the same way as for MCBorder.
            DefaultStyleKeyProperty.OverrideMetadata(
                forType: typeof(MCButton),
                typeMetadata: new FrameworkPropertyMetadata(
                    defaultValue: typeof(MCButton)));
        }
        public MCButton()
        {
        }
    }

    public class MCCheckBox : System.Windows.Controls.CheckBox
    {
        public MCCheckBox()
        {
        }
        /// <summary>
        /// It is registered without metadata, so the icon is null until it is set.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(name: nameof(Icon), propertyType: typeof(Geometry), ownerType: typeof(MCCheckBox));
        public Geometry Icon
        {
            get { return (Geometry)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        /// <summary>
        /// The default is written as 20.0 because a dependency property's default must match its
        /// double type exactly; an int 20 would fail at registration.
        /// </summary>
        public static readonly DependencyProperty IconWidthProperty =
            DependencyProperty.Register(
                name: nameof(IconWidth),
                propertyType: typeof(double),
                ownerType: typeof(MCCheckBox),
                typeMetadata: new PropertyMetadata(defaultValue: 20.0));
        public double IconWidth
        {
            get { return (double)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }
        public static readonly DependencyProperty IconHeightProperty =
            DependencyProperty.Register(
                name: nameof(IconHeight),
                propertyType: typeof(double),
                ownerType: typeof(MCCheckBox),
                typeMetadata: new PropertyMetadata(defaultValue: 20.0));
        public double IconHeight
        {
            get { return (double)GetValue(IconHeightProperty); }
            set { SetValue(IconHeightProperty, value); }
        }
        static MCCheckBox()
        {
            // Passes DefaultStyleKeyProperty to the ElementBase helper instead of overriding the
            // metadata inline, as MCButton does.
            ElementBase.DefaultStyle<MCCheckBox>(DefaultStyleKeyProperty);
        }
    }
}
