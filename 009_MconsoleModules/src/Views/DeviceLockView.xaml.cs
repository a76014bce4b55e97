using Mconsole.Modules.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The unlock dialog of a locked device: user, password or card ID.
    /// </summary>
    public partial class DeviceLockView : UserControl
    {
        public DeviceLockView()
        {
            InitializeComponent();
        }

        private void PassWordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is DeviceLockViewModel model)
                model.PassWord = PassWordBox.Password;
        }
    }
}
