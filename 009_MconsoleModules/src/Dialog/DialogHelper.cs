using Mconsole.Commom;
using Mconsole.Commom.Resource.Lang;
using System.Windows;

namespace Mconsole.Modules.Dialog
{
    /// <summary>
    /// Result messages of the dialogs: a notice by its resource key, or an error text.
    /// </summary>
    public partial class DialogHelper
    {
        public static void ShowDialog(string key)
        {
            XMessageBox.Show(ResourceManager.GetSysResource(key), string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowErr(string text)
        {
            XMessageBox.Show(text, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
