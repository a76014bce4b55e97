/*
 * Code-behind for the connection settings panel, which reads and writes the shared
 * App.AppConfig.NetModel directly. Text boxes validate their input when they lose focus and store
 * octets, the port or phone values in NetModel. A radio button check, AutoIP_Click and each
 * accepted edit set NetModel.IsModify. SaveConnSetting writes the whole NetModel as JSON to its
 * ModelPath and clears that flag. The local-address combo box is refilled from the machine's Wi-Fi
 * and Ethernet adapters each time it opens, and it warns about addresses starting with 127 or 169
 * when it closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using AppHelper;
using Mconsole.Commom;
using Mconsole.Controls;
using Newtonsoft.Json;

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
        /// Overwrites the file at NetModel.ModelPath with NetModel serialized as JSON, then sets
        /// the save button's caption to language entry ToolModule:lan:41. IsModify is cleared
        /// before the write. If serializing or writing throws, the catch sets the flag back to
        /// true, so the settings still count as unsaved and the caption stays unchanged.
        /// </summary>
        private void SaveConnSetting()
        {
            try
            {
                App.AppConfig.NetModel.IsModify = false;
                string settingFile = App.AppConfig.NetModel.ModelPath;
                string json = JsonConvert.SerializeObject(App.AppConfig.NetModel);
                File.WriteAllText(settingFile, json);
                btn_Save.Content = App.Language["ToolModule:lan:41"];
            }
            catch (Exception ex)
            {
                App.AppConfig.NetModel.IsModify = true;
                AppHelper.AppLog.WriteLog(MCLogType.Error, $"保存连接设置失败:{ex.Message}");
            }
        }

        /// <summary>
        /// Any radio button check marks the settings as changed and sets the save caption to entry
        /// ToolModule:lan:42. It reads nothing from the button itself.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                App.AppConfig.NetModel.IsModify = true;
                btn_Save.Content = App.Language["ToolModule:lan:42"];
            }
            catch (Exception ex)
            {
                AppHelper.AppLog.WriteLog(MCLogType.Error, "设置IP模式异常");
            }
        }

        /// <summary>
        /// Shared LostFocus handler for the settings text boxes, which it tells apart by Name. A
        /// rejected value blanks the box, and the method returns without touching NetModel or
        /// IsModify. Accepted text is stored by the switch below. Any exception, including a failed
        /// int.Parse, ends in the outer catch, which logs and leaves IsModify unchanged.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox tb = (TextBox)sender;
                // Box nud_phone_Operate is handled first and returns before the mode checks,
                // writing to IP_Address_Phone. For example, "" stores 2, " 7 " stores 7 after
                // trimming, and "256" or "x" blanks the box and stores nothing.
                if (tb.Name == "nud_phone_Operate")
                {
                    string value = tb.Text.Trim();
                    if (string.IsNullOrEmpty(value))
                    {
                        App.AppConfig.NetModel.IP_Address_Phone = 0x02;
                    }
                    else
                    {
                        if (int.TryParse(value, out int num))
                        {
                            if (num < 0 || num > 255)
                            {
                                tb.Text = string.Empty;
                                AppHelper.AppLog.WriteLog(MCLogType.Debug, $"当前IP模式{App.AppConfig.NetModel.Mode},请设置有效值0-255");
                                return;
                            }
                            App.AppConfig.NetModel.IP_Address_Phone = num;
                        }
                        else
                        {
                            tb.Text = string.Empty;
                            AppHelper.AppLog.WriteLog(MCLogType.Debug, $"当前IP模式{App.AppConfig.NetModel.Mode},请设置有效值0-255");
                            return;
                        }
                    }
                    // Reached only after a value was stored, so rejected input never marks the
                    // settings as changed.
                    App.AppConfig.NetModel.IsModify = true;
                    AppHelper.AppLog.WriteLog(MCLogType.Debug, $"手机号码IP修改为{App.AppConfig.NetModel.IP_Address_Phone}");
                    return;
                }

                // In modes 1, 4 and 5 the box must hold an integer, in 0-255 for an address box; for
                // example "300" or "a" is blanked and nothing is stored.
                if (App.AppConfig.NetModel.Mode == 1 || App.AppConfig.NetModel.Mode == 4 || App.AppConfig.NetModel.Mode == 5)
                {
                    string value = tb.Text.Trim();
                    if (string.IsNullOrEmpty(value))
                    {
                        tb.Text = string.Empty;
                        AppHelper.AppLog.WriteLog(MCLogType.Debug, $"当前IP模式{App.AppConfig.NetModel.Mode},请输入输入有效值");
                        return;
                    }
                    else
                    {
                        if (int.TryParse(value, out int num))
                        {
                            // Only the port box skips the 0-255 range check, so "10030" passes
                            // here; it must still parse as an int.
                            if (tb.Name != "nudPort" && (num < 0 || num > 255))
                            {
                                tb.Text = string.Empty;
                                AppHelper.AppLog.WriteLog(MCLogType.Debug, $"当前IP模式{App.AppConfig.NetModel.Mode},请设置有效值0-255");
                                return;
                            }
                        }
                        else
                        {
                            tb.Text = string.Empty;
                            AppHelper.AppLog.WriteLog(MCLogType.Debug, $"当前IP模式{App.AppConfig.NetModel.Mode},请设置有效值0-255");
                            return;
                        }
                    }
                }
                else
                {
                    string path = this.nud_Path.Text.Trim();
                    if (IPAddress.TryParse(path, out IPAddress p))
                    {
                        if (p.AddressFamily == AddressFamily.InterNetwork)
                        {
                            AppHelper.AppLog.WriteLog(MCLogType.Debug, $"当前IP模式{App.AppConfig.NetModel.Mode},本地路由IP保存有效值{App.AppConfig.NetModel.Path}");
                        }
                        else
                        {
                            this.nud_Path.Text = string.Empty;
                            AppHelper.AppLog.WriteLog(MCLogType.Error, $"当前IP模式{App.AppConfig.NetModel.Mode},请设置IPV4有效值");
                            return;
                        }
                    }
                    else
                    {
                        this.nud_Path.Text = string.Empty;
                        AppHelper.AppLog.WriteLog(MCLogType.Error, $"当前IP模式{App.AppConfig.NetModel.Mode},请设置IPV4有效值");
                        return;
                    }
                }

                // Maps the box name to its NetModel field. Outside modes 1, 4 and 5 the text was
                // not checked as a number, so int.Parse throws on non-integer text and the catch
                // skips the store. Names not listed store nothing but still set IsModify below.
                switch (tb.Name)
                {
                    case "nudPort":
                        App.AppConfig.NetModel.IP_Port = int.Parse(tb.Text);

                        break;
                    case "nud_1":
                        App.AppConfig.NetModel.IP_Address_1 = int.Parse(tb.Text);
                        break;
                    case "nud_2":
                        App.AppConfig.NetModel.IP_Address_2 = int.Parse(tb.Text);
                        break;
                    case "nud_3":
                        App.AppConfig.NetModel.IP_Address_3 = int.Parse(tb.Text);
                        break;
                    case "nud_4":
                        App.AppConfig.NetModel.IP_Address_4 = int.Parse(tb.Text);
                        break;
                    case "nud_5":
                        App.AppConfig.NetModel.IP_Address_5 = int.Parse(tb.Text);
                        break;
                    case "nud_6":
                        App.AppConfig.NetModel.IP_Address_6 = int.Parse(tb.Text);
                        break;
                    case "nud_Phone":
                        App.AppConfig.NetModel.IP_Address_Phone = int.Parse(tb.Text);
                        break;
                    case "nud_Operate":
                        App.AppConfig.NetModel.IP_Address_Phone_Operate = int.Parse(tb.Text);
                        break;
                    default:
                        break;
                }

                App.AppConfig.NetModel.IsModify = true;
                AppHelper.AppLog.WriteLog(MCLogType.Debug, "修改成功");
            }
            catch (Exception ex)
            {
                AppHelper.AppLog.WriteLog(MCLogType.Error, "修改IP失败");
            }
        }

        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                string selectName = (cmp_IP.SelectedItem as IPAddress).ToString();
                int ip1 = int.Parse(selectName.Split('.')[0]);
                if (ip1 == 127 || ip1 == 169)
                {
                    MessageBoxX.Show(App.Language["ToolModule:lan:13"], "error", MessageBoxButton.OK);
                    return;
                }
                AppHelper.AppLog.WriteLog(MCLogType.Debug, $"本地IP修改为{selectName}");
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Rebuilds the cmp_IP list on each opening. ItemsSource is cleared first. Then each Wi-Fi
        /// or Ethernet interface adds its first IPv4 unicast address, if it has one, and other
        /// interface types are skipped.
        /// </summary>
        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                cmp_IP.ItemsSource = null;
                List<IPAddress> ips = new List<IPAddress>();
                foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    {

                        IPAddress wifiAddress = n.GetIPProperties().UnicastAddresses.Select(p => p.Address).FirstOrDefault(p => p.AddressFamily == AddressFamily.InterNetwork);
                        if (wifiAddress != null)
                            ips.Add(wifiAddress);
                    }

                    if (n.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    {
                        IPAddress lanAddress = n.GetIPProperties().UnicastAddresses.Select(p => p.Address).FirstOrDefault(p => p.AddressFamily == AddressFamily.InterNetwork);
                        if (lanAddress != null)
                            ips.Add(lanAddress);
                    }
                }
                cmp_IP.ItemsSource = ips;
                // Preselects the first address found, in adapter enumeration order.
                cmp_IP.SelectedIndex = 0;
            }
            catch (Exception ex)
            {

            }
        }

        private void AutoIP_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var modeString = string.Empty;
                IPAddress ip = null;
                App.AppConfig.NetModel.IsModify = true;
                switch (App.AppConfig.NetModel.Mode)
                {
                    case 1:
                        // Only mode 1 gets a label in the log line; other modes log an empty
                        // prefix.
                        modeString = App.Language["ToolModule:lan:52"];
                        break;
                    default:
                        break;
                }
                if (App.AppConfig.NetModel.Mode==0)
                {
                    cmp_IP.SelectedIndex = 0;
                }
                else
                {
                    // Keeping the part before the first ':' drops the port from the endpoint text.
                    string c_ip = App.KGclient.Socket.Client.LocalEndPoint.ToString().Split(':')[0];
                    ip = IPAddress.Parse(c_ip);
                    // IPAddress compares by value, so IndexOf finds an equal entry in the list. If
                    // the address is absent, the index is -1 and the selection is cleared.
                    cmp_IP.SelectedIndex = cmp_IP.Items.IndexOf(ip);


                    string[] ips = c_ip.Split('.');
                    // Any count other than four dot-separated parts falls back to fixed defaults
                    // for all address boxes, the phone and operate boxes and the port.
                    if (ips.Length != 4)
                    {
                        nud_1.Text = "192";
                        nud_2.Text = "168";
                        nud_3.Text = "8";
                        nud_4.Text = "2";
                        nud_5.Text = "10";
                        nud_6.Text = "88";
                        nud_Phone.Text = "2";
                        nud_Operate.Text = "200";
                        nudPort.Text = "10030";
                    }
                    else
                    {
                        nud_1.Text = ips[0];
                        nud_2.Text = ips[1];
                        nud_3.Text = ips[2];
                        nud_4.Text = ips[3];
                    }
                }


                // In mode 0 ip stays null, so only the mode label is logged.
                AppHelper.AppLog.WriteLog(MCLogType.Info, $"IP修改为{modeString}{ip}");
            }
            catch (Exception ex)
            {
                AppHelper.AppLog.WriteLog(MCLogType.Error, "IP设置错误");
            }
        }
    }
}
