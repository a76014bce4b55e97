using System.Windows;

namespace Mconsole.Commom
{
    /// <summary>
    /// The console's message box: shows the text with its caption, buttons and image and returns the answer.
    /// </summary>
    public static class XMessageBox
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(text, caption, button, image);
        }
    }
}
