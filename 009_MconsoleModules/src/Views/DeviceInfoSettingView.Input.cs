using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mconsole.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The settings dialog's typed input (an address part moves on only after typing), its
    /// passwords handed to the view model, and its size kept by the view model.
    /// </summary>
    public partial class DeviceInfoSettingView
    {
        private bool textHasBeenChange;

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            textHasBeenChange = true;
            base.OnPreviewTextInput(e);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (DataContext is WinViewModelBase dialog)
            {
                dialog.Width = e.NewSize.Width;
                dialog.Height = e.NewSize.Height;
            }
        }

        private void Password_Changed(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            if (!(DataContext is DeviceInfoSettingViewModel dialog) || dialog.DeviceInfo == null) return;
            if ((string)box.Tag == "OldPassword")
                dialog.DeviceInfo.OldPassword = box.Password;
            else
                dialog.DeviceInfo.NewPassword = box.Password;
        }
    }
}
