/*
 * Code-behind for the ChannelOperaView user control; the constructor builds the XAML-declared
 * content, and InitializeComponent must run before named elements are used.
 */
using System.Windows;
using System.Windows.Controls;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// ChannelOperaView.xaml 的交互逻辑
    /// </summary>
    public partial class ChannelOperaView : UserControl
    {
        public ChannelOperaView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty body: the grid's Loaded event changes nothing here.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
