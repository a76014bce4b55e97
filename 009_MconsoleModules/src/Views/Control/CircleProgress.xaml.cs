/*
 * A value control with bounds and a step size, all held in dependency properties so they can be
 * bound from XAML. A slider event copies the slider's position straight into Value, while the down
 * and up button handlers move Value by Step and clamp it to MinValue or MaxValue. All four
 * properties default to zero, so the buttons leave Value at zero until MaxValue and Step are set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// CircleProgress.xaml 的交互逻辑
    /// </summary>
    public partial class CircleProgress : UserControl
    {
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(CircleProgress), new PropertyMetadata(0.0));
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(CircleProgress), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(CircleProgress), new PropertyMetadata(0.0));
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register("Step", typeof(double), typeof(CircleProgress), new PropertyMetadata(0.0));

        public CircleProgress()
        {
            InitializeComponent();
        }
        private void CircleProgress_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Step
        {
            get { return (double)GetValue(StepProperty); }
            set { SetValue(StepProperty, value); }
        }

        /// <summary>
        /// The slider's value is copied without clamping, so only the slider's own range keeps
        /// Value inside MinValue and MaxValue here.
        /// </summary>
        private void NewSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Value = e.NewValue;
        }

        private void VolumeDown_Click(object sender, RoutedEventArgs e)
        {
            // Clamped at the lower bound: with Value 3, Step 5 and MinValue 0, Max(0, -2) gives 0
            // rather than -2.
            Value = System.Math.Max(MinValue, Value - Step);
        }

        private void VolumeUp_Click(object sender, RoutedEventArgs e)
        {
            Value = System.Math.Min(MaxValue, Value + Step);
        }

    }
}
