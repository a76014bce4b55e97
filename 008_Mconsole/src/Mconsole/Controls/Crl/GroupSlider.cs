/*
 * Extends NewSlider with a progress brush, a progress value and a LimitVU number, all exposed as
 * dependency properties for its theme template. That template is looked up by the GroupSlider type
 * rather than the NewSlider one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Controls.Crl
{
    public class GroupSlider : NewSlider
    {
        public static readonly DependencyProperty ProgressBarForegroundProperty = DependencyProperty.Register("ProgressBarForeground", typeof(Brush), typeof(NewSlider));
        /// <summary>
        /// With no metadata, ProgressValue and LimitVU start at 0.0 and ProgressBarForeground at
        /// null until they are set or bound.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(double), typeof(NewSlider));
        public static readonly DependencyProperty LimitVUProperty = DependencyProperty.Register("LimitVU", typeof(double), typeof(NewSlider));
        static GroupSlider()
        {
            // Points the default style key at GroupSlider, so the theme style for this type
            // replaces the one NewSlider would use.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupSlider), new FrameworkPropertyMetadata(typeof(GroupSlider)));
        }
        public Brush ProgressBarForeground
        {
            get { return (Brush)GetValue(ProgressBarForegroundProperty); }
            set { SetValue(ProgressBarForegroundProperty, value); }
        }
        public double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }
        public double LimitVU
        {
            get { return (double)GetValue(LimitVUProperty); }
            set { SetValue(LimitVUProperty, value); }
        }


        public GroupSlider() { }
    }
}
