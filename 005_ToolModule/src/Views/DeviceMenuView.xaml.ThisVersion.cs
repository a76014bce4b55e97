/*
 * Code-behind for the device menu that shows a details popup for a tree node. Clicking a hyperlink
 * binds the popup to the TreeNode behind that link and opens it. The popup closes once its border
 * loses keyboard focus.
 */
using DevOperate;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using ToolModule.Models;

namespace ToolModule.Views
{
	/// <summary>
	/// DeviceMenuView.xaml 的交互逻辑
	/// </summary>
	public partial class DeviceMenuView : UserControl
	{
		public DeviceMenuView()
		{
			InitializeComponent();
		}

        private void btn_Selected_Click(object sender, MouseButtonEventArgs e)
        {
            
        }

        private void btn_Setting_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
           
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink h = sender as Hyperlink;
            if (h != null)
            {
                TreeNode tn = h.DataContext as TreeNode;
                // If the hyperlink's DataContext isn't a TreeNode, the popup still opens but with
                // a null DataContext.
                myPopup.DataContext = tn;
                myPopup.IsOpen = true;
            }
        }

        private void Border_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            myPopup.IsOpen = false;
        }
    }
}
