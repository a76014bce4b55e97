using System.Windows;

namespace Mconsole.Controls.Helper
{
    /// <summary>
    /// Default style key and typed dependency property registration for the controls.
    /// </summary>
    public static class ElementBase
    {
        public static void DefaultStyle<T>(DependencyProperty defaultStyleKeyProperty)
        {
            defaultStyleKeyProperty.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(typeof(T)));
        }

        public static DependencyProperty Property<TOwner, TValue>(string name, TValue defaultValue)
        {
            return DependencyProperty.Register(name, typeof(TValue), typeof(TOwner), new FrameworkPropertyMetadata(defaultValue));
        }
    }
}
