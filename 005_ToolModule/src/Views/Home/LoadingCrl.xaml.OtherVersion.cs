/*
 * Code-behind for a loading indicator control. It only loads the XAML, where its visuals are
 * defined.
 */
using Mconsole.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// LoadingCrl.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingCrl : UserControl
    {
        public LoadingCrl()
        {
			InitializeComponent();
        }
    }
}
