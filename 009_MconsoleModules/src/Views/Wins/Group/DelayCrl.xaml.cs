/*
 * Code-behind for the DelayCrl user control; its constructor only builds the content declared in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevOperate;
using Mconsole.Controls.Crl;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// DelayCrl.xaml 的交互逻辑
    /// </summary>
    public partial class DelayCrl : UserControl
    {
        public DelayCrl()
        {
            InitializeComponent();
        }
    }
}
