/*
 * A TextBox that adds CornerRadius and Watermark properties and uses the default style keyed by
 * its own type. Key handling goes straight to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Controls.Crl
{
    public class MCTextBox : TextBox
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius)
            , typeof(MCTextBox), new FrameworkPropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// Registered without metadata, so Watermark defaults to null; nothing in this class reads
        /// it.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(MCTextBox));

        static MCTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCTextBox), new FrameworkPropertyMetadata(typeof(MCTextBox)));
        }
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public string Watermark { get => (string)GetValue(WatermarkProperty); set => SetValue(WatermarkProperty, value); }
        /// <summary>
        /// Adds nothing to TextBox's own key handling beyond calling it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
    }
}
