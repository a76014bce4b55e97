using System.Linq;
using System.Windows.Controls;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// A row of MCTextBox parts, such as the four parts of an IP address.
    /// </summary>
    public class NumberTextBox : StackPanel
    {
        /// <summary>
        /// Moves the focus from the part that has it to the next part.
        /// </summary>
        public void FouceNext()
        {
            var parts = Children.OfType<MCTextBox>().ToList();
            int index = parts.FindIndex(p => p.IsKeyboardFocusWithin);
            if (index >= 0 && index + 1 < parts.Count)
            {
                parts[index + 1].Focus();
            }
        }
    }
}
