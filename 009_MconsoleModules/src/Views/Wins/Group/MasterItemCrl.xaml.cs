/*
 * Code-behind for the MasterItemCrl user control; its constructor only builds the content declared
 * in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevOperate;
using Mconsole.Modules.Models;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// MasterItemCrl.xaml 的交互逻辑
    /// </summary>
    public partial class MasterItemCrl : UserControl
    {
        public MasterItemCrl()
        {
            InitializeComponent();
        }
    }
}
