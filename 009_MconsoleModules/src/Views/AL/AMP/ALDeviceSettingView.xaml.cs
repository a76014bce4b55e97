/*
 * Code-behind for the amplifier device-setting view; apart from the TitleUserControl base
 * constructor, it only loads the layout defined in XAML.
 */
using Mconsole.Commom.Interface;
using Mconsole.Controls.Crl;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;
using static Mconsole.Controls.Crl.SelectButton;

namespace Mconsole.Modules.Views.AL.AMP
{
    /// <summary>
    /// ALDeviceSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class ALDeviceSettingView : TitleUserControl
    {

        public ALDeviceSettingView() : base()
        {
            InitializeComponent();
        }
    }
}
