using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Base button of IconButton, MenuImgButton and GainButton.
    /// </summary>
    public class SelectButton : Button
    {
        public static readonly DependencyProperty IsMouseEffectColorProperty = DependencyProperty.Register("IsMouseEffectColor", typeof(Color), typeof(SelectButton));

        public Color IsMouseEffectColor
        {
            get { return (Color)GetValue(IsMouseEffectColorProperty); }
            set { SetValue(IsMouseEffectColorProperty, value); }
        }

        /// <summary>
        /// Raised on a left press before the button marks it handled, so lists can still see it.
        /// </summary>
        public event MouseButtonEventHandler MouseLeftButtonDown2;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            MouseLeftButtonDown2?.Invoke(this, e);
            base.OnMouseLeftButtonDown(e);
        }
    }
}
