/*
 * Registers a dependency property whose metadata holds only the given default value, with no
 * change callback or coercion.
 */
using System;
using System.Windows;

namespace Mconsole.Controls.Helper
{
    /// <summary>
    /// Registration shorthand for the controls' dependency properties.
    /// </summary>
    public static class ControlExtend
    {
        public static DependencyProperty RegisterProperty(string name, Type propertyType, Type ownerType, object defaultValue)
        {
            // Register throws ArgumentException when the default does not fit propertyType; for
            // example, int 0 for a double property fails, so pass 0.0.
            return DependencyProperty.Register(name, propertyType, ownerType, new FrameworkPropertyMetadata(defaultValue));
        }
    }
}
