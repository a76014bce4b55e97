/*
 * A RadioButton with extra brush, corner and border-flag properties, which uses the default style
 * keyed by its own type. It adds a plain latched flag that can push the button into the checked
 * state when asked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// The Checked property below is declared with new, so through an MCRadioButton reference that
    /// name means this bool and not the inherited Checked event.
    /// </summary>
    public class MCRadioButton : RadioButton
    {
        /// <summary>
        /// The defaults are a black selected foreground, a white selected background, square
        /// corners and SelectShowBorderThickness true; nothing in this class reads them.
        /// </summary>
        public static readonly DependencyProperty SelectForegroundProperty = DependencyProperty.Register("SelectForeground", typeof(Brush)
, typeof(MCRadioButton), new FrameworkPropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty SelectBackgroundProperty = DependencyProperty.Register("SelectBackground", typeof(Brush)
            , typeof(MCRadioButton), new FrameworkPropertyMetadata(Brushes.White));

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(MCRadioButton)
            , new FrameworkPropertyMetadata(new CornerRadius(0)));

        public static readonly DependencyProperty SelectShowBorderThicknessProperty = DependencyProperty.Register("SelectShowBorderThickness", typeof(bool), typeof(MCRadioButton)
            , new FrameworkPropertyMetadata(true));
        static MCRadioButton()
        {
            // Makes WPF look up the default style keyed by MCRadioButton instead of the one keyed
            // by RadioButton.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCRadioButton), new FrameworkPropertyMetadata(typeof(MCRadioButton)));
        }
        public Brush SelectForeground { get => (Brush)this.GetValue(SelectForegroundProperty); set => this.SetValue(SelectForegroundProperty, value); }
        public Brush SelectBackground { get => (Brush)this.GetValue(SelectBackgroundProperty); set => this.SetValue(SelectBackgroundProperty, value); }
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }

        public bool SelectShowBorderThickness { get => (bool)this.GetValue(SelectShowBorderThicknessProperty); set => this.SetValue(SelectShowBorderThicknessProperty, value); }

        /// <summary>
        /// Latched state the button keeps apart from IsChecked.
        /// </summary>
        public new bool Checked { get; set; }

        /// <summary>
        /// Shows the latched state.
        /// </summary>
        public void SetBtnState()
        {
            // This only ever sets IsChecked to true, and a false latch leaves IsChecked as it is.
            // Checked is a plain property, so changing it has no visible effect until this method
            // is called.
            if (Checked) IsChecked = true;
        }
    }
}
