using System.Windows;
using Mconsole.Common;

namespace Mconsole
{
    public partial class MainWindow : Mconsole.Modules.MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            // The size the window had when it was last dragged or changed state.
            Width = SettingControl.DefauleParam.CustomasSetting.CustomWidth;
            Height = SettingControl.DefauleParam.CustomasSetting.CustomHeigth;
        }
    }
}
