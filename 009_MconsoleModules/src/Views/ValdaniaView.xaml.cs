/*
 * Shows the control code: after the XAML loads, the constructor copies McData.Instance.IWPSN into
 * the text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AppHelper;
using Mconsole.Controls.Crl;
using DevOperate.MCDataCore;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// ValdaniaView.xaml 的交互逻辑
    /// </summary>
    public partial class ValdaniaView : UserControl
    {
        public ValdaniaView()
        {
            InitializeComponent();
            // The value is read once here and is not bound, so later changes to IWPSN do not show.
            this.txt_ControlCode.Text = McData.Instance.IWPSN;
        }
        private void ControlCodeCopy_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
       
    }
}
