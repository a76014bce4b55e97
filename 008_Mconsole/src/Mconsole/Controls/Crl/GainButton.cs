/*
 * Defines a SelectButton variant whose look comes from a theme style keyed by its own type. It
 * carries two colour properties for that style to bind, and its click handling only defers to
 * SelectButton.
 */
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Controls.Crl
{
    public class GainButton : SelectButton
    {
        public static readonly DependencyProperty IsSelectEffectColorProperty = DependencyProperty.Register("IsSelectEffectColor", typeof(Color), typeof(GainButton));
        /// <summary>
        /// Declared with new so GainButton registers its own key under this name; the wrapper below
        /// reads and writes this key, not any inherited one.
        /// </summary>
        public static readonly new DependencyProperty IsMouseEffectColorProperty = DependencyProperty.Register("IsMouseEffectColor", typeof(Color), typeof(GainButton));
        static GainButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GainButton), new FrameworkPropertyMetadata(typeof(GainButton)));
        }

        public GainButton() { }

        public Color IsSelectEffectColor
        {
            get { return (Color)GetValue(IsSelectEffectColorProperty); }
            set { SetValue(IsSelectEffectColorProperty, value); }
        }
        public new Color IsMouseEffectColor
        {
            get { return (Color)GetValue(IsMouseEffectColorProperty); }
            set { SetValue(IsMouseEffectColorProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
        }
    }
}
