using System.Windows;
using System.Windows.Media;

namespace Mconsole.Common
{
    /// <summary>Commands of the shell that ask the user first.</summary>
    public class ExCommand
    {
        public static ExCommand All { get; } = new ExCommand();

        /// <summary>Asks whether to close the main window; <paramref name="type"/> 1 asks to exit the program.</summary>
        public MessageBoxResult CloseMainWindow_Message(int type)
        {
            string text = type == 1 ? "Exit the program?" : "Close the window?";
            return MessageBox.Show(text, Application.Current?.MainWindow?.Title ?? string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }
    }

    public static class VisualTreeExtensions
    {
        /// <summary>Walks up the visual and logical tree to the first parent of type T.</summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child;
            while ((parent = (parent is Visual ? VisualTreeHelper.GetParent(parent) : null) ?? LogicalTreeHelper.GetParent(parent)) != null)
            {
                if (parent is T found) return found;
            }
            return null;
        }
    }
}
