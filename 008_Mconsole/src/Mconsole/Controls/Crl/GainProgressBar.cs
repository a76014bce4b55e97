/*
 * Declares a templated control that only stores a brush and three numeric values as dependency
 * properties, and leaves all drawing to the theme style keyed by its type. No code in the class
 * computes anything from these values, so they matter only to whatever template or bindings read
 * them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Controls.Crl
{
    public class GainProgressBar : Control
    {
        /// <summary>
        /// Registered without metadata, so an unset brush is null and unset numbers read as 0.0.
        /// </summary>
        public static readonly DependencyProperty ProgressBarForegroundProperty = DependencyProperty.Register("ProgressBarForeground", typeof(Brush), typeof(GainProgressBar));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(GainProgressBar));
        public static readonly DependencyProperty MaskHeightProperty = DependencyProperty.Register("MaskHeight", typeof(double), typeof(GainProgressBar));
        /// <summary>
        /// CustomValue is the only property given PropertyMetadata, which routes each of its
        /// changes to OnCustomValueChanged.
        /// </summary>
        public static readonly DependencyProperty CustomValueProperty = DependencyProperty.Register("CustomValue", typeof(double), typeof(GainProgressBar), new PropertyMetadata(OnCustomValueChanged));

        static GainProgressBar()
        {
            // Without this override the control would resolve the base Control style and show no
            // template of its own.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GainProgressBar), new FrameworkPropertyMetadata(typeof(GainProgressBar)));
        }

        public GainProgressBar() { }

        public Brush ProgressBarForeground
        {
            get { return (Brush)GetValue(ProgressBarForegroundProperty); }
            set { SetValue(ProgressBarForegroundProperty, value); }
        }
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        public double MaskHeight
        {
            get { return (double)GetValue(MaskHeightProperty); }
            set { SetValue(MaskHeightProperty, value); }
        }
        public double CustomValue
        {
            get { return (double)GetValue(CustomValueProperty); }
            set { SetValue(CustomValueProperty, value); }
        }

        private static void OnCustomValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }
    }
}
