/*
 * A toggle-button switch that drives its template through the visual states "Checked" and
 * "Unchecked". The static constructor registers its five extra properties through helper methods;
 * the defaults include corner radii of 10 and 12. The state is set when the control loads and
 * again on each check or uncheck, so a change made before the template exists is put right on
 * Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Mconsole.Controls.Helper;

namespace Mconsole.Controls.Crl
{
    public class MCSwitch : ToggleButton
    {
        static MCSwitch()
        {
            // The readonly fields are assigned here, not at their declarations, so all of them are
            // set before the DefaultStyleKey override and before any instance exists.
            TextHorizontalAlignmentProperty = ElementBase.Property<MCSwitch, HorizontalAlignment>(nameof(TextHorizontalAlignment), HorizontalAlignment.Left);
            CornerRadiusProperty = ElementBase.Property<MCSwitch, CornerRadius>(nameof(CornerRadius), new CornerRadius(10));
            BorderCornerRadiusProperty = ElementBase.Property<MCSwitch, CornerRadius>(nameof(BorderCornerRadius), new CornerRadius(12));
            SelectedForegroundProperty = ControlExtend.RegisterProperty(nameof(SelectedForeground), typeof(Brush), typeof(MCSwitch), Brushes.White);
            SelectedBackgroundProperty = ControlExtend.RegisterProperty(nameof(SelectedBackground), typeof(Brush), typeof(MCSwitch), Brushes.Transparent);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCSwitch), new FrameworkPropertyMetadata(typeof(MCSwitch)));
        }
        public static readonly DependencyProperty TextHorizontalAlignmentProperty;
        public HorizontalAlignment TextHorizontalAlignment
        {
            get => (HorizontalAlignment)GetValue(TextHorizontalAlignmentProperty); set => SetValue(TextHorizontalAlignmentProperty, value);
        }


        public static readonly DependencyProperty CornerRadiusProperty;
        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value);
        }
        public static readonly DependencyProperty BorderCornerRadiusProperty;
        public CornerRadius BorderCornerRadius
        {
            get => (CornerRadius)GetValue(BorderCornerRadiusProperty); set => SetValue(BorderCornerRadiusProperty, value);
        }
        public static readonly DependencyProperty SelectedForegroundProperty;
        public Brush SelectedForeground
        {
            get => (Brush)GetValue(SelectedForegroundProperty); set => SetValue(SelectedForegroundProperty, value);
        }
        public static readonly DependencyProperty SelectedBackgroundProperty;
        public Brush SelectedBackground
        {
            get => (Brush)GetValue(SelectedBackgroundProperty); set => SetValue(SelectedBackgroundProperty, value);
        }

        public MCSwitch()
        {
            // Syncs the state again once the control loads, since a GoToState before its template
            // is applied finds no states and returns null.
            Loaded += (sender, e) =>
            {
                // A null IsChecked (three-state) maps to Unchecked, the same as false.
                GoToState(this, IsChecked == true ? "Checked" : "Unchecked");
            };
        }
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            // This runs after the base method raises the Checked event, so handlers of that event
            // still see the old visual state.
            UpdateState(null, null);
        }
        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            UpdateState(null, null);
        }
        public static string GoToState(FrameworkElement element, string state)
        {
            // Returns the state name when VisualStateManager entered it, with transitions, or null
            // otherwise; the callers in this class ignore the result.
            return VisualStateManager.GoToState(element, state, true) ? state : null;
        }
        private void UpdateState(object sender, RoutedEventArgs e)
        {
            // Both arguments are unused; only IsChecked decides the state.
            GoToState(this, IsChecked == true ? "Checked" : "Unchecked");
        }
    }
}
