/*
 * Code-behind for the VuItemCrl user control; its constructor only builds the content declared in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// VuItemCrl.xaml 的交互逻辑
    /// </summary>
    public partial class VuItemCrl : UserControl
    {
        public VuItemCrl()
        {
            InitializeComponent();
        }
    }
}
