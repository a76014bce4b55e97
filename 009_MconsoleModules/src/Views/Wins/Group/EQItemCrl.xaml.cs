/*
 * Code-behind for the EQItemCrl user control, which builds its XAML content and reacts only to the
 * first load of uc_main.
 */
using System.Windows;
using System.Windows.Controls;
using DevOperate;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// EQItemCrl.xaml 的交互逻辑
    /// </summary>
    public partial class EQItemCrl : UserControl
    {
        public EQItemCrl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF raises Loaded again each time an element rejoins a visual tree, so detaching
            // here keeps later loads of uc_main from reaching this handler.
            uc_main.Loaded-=UserControl_Loaded;

          
        }
    }
}
