/*
 * Code-behind for the connection settings panel that copies the view model's current choices into
 * the global system parameters. Every radio button check, text box focus loss, combo box close and
 * auto-IP click runs the same save. The globals therefore track each edit at once rather than
 * waiting for a confirm. Opening the serial port combo box refreshes its list from the ports
 * present on the machine.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ToolModule.ViewModels;
using PeltaNix.Model;
using TeltaRex;
namespace ToolModule.Views
{
    /// <summary>
    /// ConnSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class ConnSettingView : UserControl
    {
        public ConnSettingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless the DataContext is a ConnSettingViewModel. Only the fields of the
        /// chosen transport are written, and the globals for other transports keep their previous
        /// values.
        /// </summary>
        private void SaveConnSetting()
        {
            ConnSettingViewModel viewModel = this.DataContext as ConnSettingViewModel;
            if (viewModel != null)
            {
                // 读取设置参数
                Global.SysParam.connType = (ConnType)viewModel.SelectConnType;
                switch (Global.SysParam.connType)
                {
                    // 串口
                    case ConnType.Serial:
                        {
                            Global.SysParam.SerialPortName = viewModel.SerialPortName;
                            try
                            {
                                // Strips the bps suffix before parsing, so "9600bps" becomes 9600.
                                // Text that still isn't a number leaves the previous baud rate in
                                // place.
                                Global.SysParam.SerialPorteBaudRate = Convert.ToInt32(viewModel.SerialPorteBaudRate.Replace("bps", ""));
                            }
                            catch (Exception)
                            {

                            }
                        }
                        break;

                    // USB
                    case ConnType.Usb:
                        {
                        }

                        break;

                    // Tcp
                    case ConnType.Tcp:
                    // TCP client, UDP and TCP server share one address, auto-IP flag and port.
                    case ConnType.UDP:
                    // tcp服务端模式
                    case ConnType.TcpServer:
                        {
                            Global.SysParam.IP = viewModel.GetIP();

                            Global.SysParam.AutoIP= viewModel.AutoIP;

                            Global.SysParam.PortNo = viewModel.Port;
                            viewModel.AddIP();
                        }

                        break;

                  
                    default:
                        break;
                }
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            SaveConnSetting();
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SaveConnSetting();
        }



        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            SaveConnSetting();
        }

        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // The ports are read again on every opening, so devices plugged in since the last
            // opening appear.
            string[] serialPortArray = System.IO.Ports.SerialPort.GetPortNames();
            ConnSettingViewModel viewModel = this.DataContext as ConnSettingViewModel;
            if (viewModel != null)
            {
                viewModel.SerialPortNameList = serialPortArray.ToList<string>();
            }
        }

        private void AutoIP_Click(object sender, RoutedEventArgs e)
        {
            SaveConnSetting();
        }
    }
}
