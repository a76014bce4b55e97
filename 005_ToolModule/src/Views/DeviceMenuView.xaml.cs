/*
 * Code-behind for the device list. A toggle in a grid row selects that row's channel exclusively.
 * A popup opens on hover or link click and closes on mouse leave or lost keyboard focus. Selection
 * state lives on the BSDeviceModel rows of dg_Device, which the click handler walks directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using AppHelper;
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
            try
            {
                ToggleButton btn = sender as ToggleButton;
                var rowModel = btn.DataContext as BSDeviceModel;
                var isChecked = btn.IsChecked == true;

                // Every row whose Chanel matches the clicked row takes the toggle state, and all
                // other rows are cleared, so only one channel stays selected. On check, the
                // clicked row's PCBA is copied from the matching rows, with the last match
                // winning; on uncheck it is reset to 0.
                foreach (BSDeviceModel item in dg_Device.Items)
                {
                    if (item.Chanel == rowModel.Chanel)
                    {
                        item.IsSelected = isChecked;
                        if (isChecked)
                        {
                            rowModel.PCBA = item.PCBA;
                        }
                        else
                        {
                            rowModel.PCBA = 0;
                        }
                        continue;
                    }
                    item.IsSelected = false;                    
                }

            }
            catch (Exception ex)
            {
                AppHelper.AppLog.WriteLog(MCLogType.Error, "选中通道异常");
            }
           
        }

        private void btn_Setting_Click(object sender, RoutedEventArgs e)
        {

        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            myPopup.IsOpen = true;
            myPopup.StaysOpen = true;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            myPopup.IsOpen = false;
            myPopup.StaysOpen = false;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            myPopup.IsOpen = true;
            myPopup.StaysOpen = true;
        }

        private void Border_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Marks the focus event handled so ancestors do not process it as well, then closes
            // the popup.
            e.Handled = true;
            myPopup.IsOpen = false;
            myPopup.StaysOpen = false;
        }
    }
}
