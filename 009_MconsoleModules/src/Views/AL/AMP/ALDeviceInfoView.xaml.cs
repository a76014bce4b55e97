/*
 * Code-behind for an amplifier device-info view on TitleUserControl; it only calls the base
 * constructor and loads its XAML.
 */
using Mconsole.Controls.Crl;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.AL.AMP
{
    /// <summary>
    /// ALDeviceInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class ALDeviceInfoView : TitleUserControl
    {

        public ALDeviceInfoView() : base()
        {
            InitializeComponent();
        }
    }
}
