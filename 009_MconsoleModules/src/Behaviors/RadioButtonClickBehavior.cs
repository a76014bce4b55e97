/*
 * Subscribes an empty Checked handler on the MCRadioButton, cast to RadioButton, and removes it on
 * detach, so checking the button does nothing through this behavior.
 */
using Mconsole.Controls.Crl;
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace Mconsole.Modules.Behaviors
{
    public class RadioButtonClickBehavior : Behavior<MCRadioButton>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnAttached()
        {
            // The base call runs first, then the subscription that OnDetaching removes.
            base.OnAttached();
            ((System.Windows.Controls.RadioButton)AssociatedObject).Checked += OnClick;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnDetaching()
        {
            base.OnDetaching();
            ((System.Windows.Controls.RadioButton)AssociatedObject).Checked -= OnClick;
        }

        /// <summary>
        /// Empty body: a Checked event reaching this handler has no effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnClick(object sender, RoutedEventArgs e)
        {
        }
    }
}
