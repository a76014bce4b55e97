using Microsoft.Win32;

namespace Mconsole.Controls.MsgBox.Helper
{
    /// <summary>
    /// Save and open file dialogs; path keeps its value when the user cancels.
    /// </summary>
    public static class FileDialogHelper
    {
        public static void SaveFileDialog(ref string path, string filter)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = filter, FileName = path };
            if (dialog.ShowDialog() == true)
                path = dialog.FileName;
        }

        public static void OpenFileDialog(ref string path, string filter)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = filter };
            if (dialog.ShowDialog() == true)
                path = dialog.FileName;
        }
    }
}
