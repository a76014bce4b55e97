using System.Windows;

namespace Mconsole.View
{
    public class ColorPickerWindow : Window
    {
        /// <summary>
        /// Set while the picker shows for the first time; the S and L converters then show the
        /// default color instead of the bound one.
        /// </summary>
        public static bool FIRST;
    }
}
