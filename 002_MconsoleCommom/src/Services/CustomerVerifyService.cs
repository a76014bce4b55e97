/*
 * Runs client verification either by software id or from a decrypted firmware file, and can report
 * the outcome in a modal dialog. Verify and the dialog-window file checks send their data through
 * VerifyReportHelper and store the returned ErrorCode in ResultCode. ShowTipsDialog then reads
 * ResultCode to choose its message, so verification has to run before the dialog, as each
 * ForDialogWindow method does.
 */
using AppHelper;
using Button = System.Windows.Controls.Button;
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Common;
using Mconsole.Commom.Interface;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Commom.Services {
    /// <summary>
    /// 客户端验证
    /// </summary>
    public partial class CustomerVerifyService : ICustomerVerify {
        #region Methods
        #region 客户端、对话框验证

        /// <summary>
        /// 客户端验证
        /// </summary>
        /// <param name="softwareId">软件flash id</param>
        /// <returns></returns>
        public IResult VerifyForDialogWindow(string softwareId, string deviceId) {
            // When verification is disabled in AppConfig, Verify returns without touching
            // ResultCode, so the dialog shows the message for whatever code was stored last.
            var verifyResult = this.Verify(softwareId, deviceId);
            ShowTipsDialog();
            return verifyResult;
        }

        /// <summary>
        /// 客户端验证
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public IResult FileVerifyForDialogWindow(string deviceId, string path) {
            //检验路径文件是否为导入固件
            var json = FileEncryptHelper.DecryptFile(path);
            // raData is dynamic, so SoftwareVersion, Platform and Device are bound at run time
            // against whatever object VerifyRawData produced.
            dynamic raData;
            var rawdataFileVerfiyResult = FileEncryptHelper.VerifyRawData(json, out raData);
            var version = raData.SoftwareVersion.Value;
            var platformCode = raData.Platform;
            var deviceCode = raData.Device;
            var platform = VerifyReportHelper.ConvertPlatform(platformCode);
            var device = VerifyReportHelper.ConvertDevice(deviceCode);
            string url = VerifyReportHelper.ConvertVerificationUrl();
            // The version, platform and device codes read from the file are reported with the
            // caller's deviceId as the device identifier.
            var verifyResult = VerifyReportHelper.SendVefiyData(url, version, platform, device, deviceId);
            // ResultCode is stored from verifyResult so the dialog reflects this file check.
            ResultCode = verifyResult.ErrorCode;
            ShowTipsDialog();
            return verifyResult;
        }

        /// <summary>
        /// 客户端验证
        /// </summary>
        /// <param name="NetDev"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public IResult FileVerify(INetDev NetDev, string path) {
            //检验路径文件是否为导入固件
            var json = FileEncryptHelper.DecryptFile(path);
            dynamic raData;
            // This is the same file check as the dialog variants, but it identifies the device by
            // NetDev.IpAddress and touches neither ResultCode nor any dialog. The caller must read
            // the returned result.
            var rawdataFileVerfiyResult = FileEncryptHelper.VerifyRawData(json, out raData);
            var version = raData.SoftwareVersion.Value;
            var platformCode = raData.Platform;
            var deviceCode = raData.Device;
            var platform = VerifyReportHelper.ConvertPlatform(platformCode);
            var device = VerifyReportHelper.ConvertDevice(deviceCode);
            string url = VerifyReportHelper.ConvertVerificationUrl();
            var verifyResult = VerifyReportHelper.SendVefiyData(url, version, platform, device, NetDev.IpAddress);
            return verifyResult;
        }


        /// <summary>
        /// 客户端验证
        /// </summary>
        /// <param name="NetDev"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public IResult FileVerifyForDialogWindow(INetDev NetDev, string path) {
            //检验路径文件是否为导入固件
            var json = FileEncryptHelper.DecryptFile(path);
            dynamic raData;
            var rawdataFileVerfiyResult = FileEncryptHelper.VerifyRawData(json, out raData);
            var version = raData.SoftwareVersion.Value;
            var platformCode = raData.Platform;
            var deviceCode = raData.Device;
            var platform = VerifyReportHelper.ConvertPlatform(platformCode);
            var device = VerifyReportHelper.ConvertDevice(deviceCode);
            string url = VerifyReportHelper.ConvertVerificationUrl();
            // This overload identifies the device by its IP address rather than by an id string,
            // and records ErrorCode so the dialog matches this check.
            var verifyResult = VerifyReportHelper.SendVefiyData(url, version, platform, device, NetDev.IpAddress);
            ResultCode = verifyResult.ErrorCode;
            ShowTipsDialog();
            return verifyResult;
        }

        private void ShowTipsDialog() {
            string title = "客户端验证";
            string message = "客户端验证成功！";
            // The button colour is parsed from a hex colour string by WPF's BrushConverter.
            Brush brush = (Brush)new BrushConverter().ConvertFromString("#884CBD");
            // Codes 0, 1, 2, 3 and 10 have their own text. Every other value, including negatives,
            // falls to the generic authorization-error message.
            switch (ResultCode) {
                case 0:
                    message = "客户端验证成功！";
                    break;
                case 1:
                    message = "客户端验证失败！";
                    break;
                case 2:
                    message = "软件未授权使用！";
                    break;
                case 3:
                    message = "软件未安装，请重新安装！";
                    break;
                case 10:
                    message = "软件授权次数已用尽！";
                    break;
                default:
                    message = "客户端授权错误！";
                    break;
            }
            // WPF elements belong to the thread that creates them. Building the dialog inside the
            // dispatcher call ties it to the UI thread, which setting Owner to the main window
            // requires.
            DispatcherHelper.UIDispatcher.Invoke(() => {
                DialogWindow dlg = new DialogWindow(message, title);
                dlg.Owner = Application.Current.MainWindow;//设置对话框的所有者
                Canvas canVas = new Canvas {
                    Height = 90
                };
                StackPanel stackPanel = new StackPanel {
                    Margin = new Thickness(10),
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                };
                // This button replaces the dialog's own OK. IsCancel lets Escape or a click close
                // the modal dialog, and IsDefault binds Enter to it.
                Button btn = new Button {
                    Content = "OK",
                    IsCancel = true,
                    IsDefault = true,
                    Margin = new Thickness(10),
                    Width = 78,
                    Height = 26,
                    Background = brush,
                    Foreground = new SolidColorBrush(Colors.White)
                };
                var btn1 = Utility.FindControl<Button>("closeBtn", dlg);
                var btn2 = Utility.FindControl<Button>("okBtn", dlg);
                // The dialog is shown only when an okBtn is found. Otherwise nothing appears and
                // the method returns silently. closeBtn has its handler attached without a null
                // check.
                if (btn2 != null) {
                    btn2.Visibility = Visibility.Collapsed;
                    // Setting DialogResult on a window opened with ShowDialog closes that window.
                    btn1.Click += delegate (object sender, RoutedEventArgs e) {
                        dlg.DialogResult = false;
                    };
                    stackPanel.Children.Add(btn);
                    canVas.Children.Add(stackPanel);
                    dlg.Container.Children.Add(canVas);
                    // ShowDialog blocks until the user closes the dialog.
                    dlg.ShowDialog();
                }
            });
        }
        #endregion

        #region 本程序验证
        /// <summary>
        /// 客户端验证
        /// </summary>
        /// <param name="softwareId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IResult Verify(string softwareId, string deviceId) {
            // deviceType is read before the enablement check because the disabled-path result
            // reports it as DeviceCode.
            String deviceType = AppConfig.Current().deviceType.ToString();
            if (!AppConfig.Current().IsVerificationSoftware) {
                // With verification turned off, no request is sent and the result carries Flag 1
                // with ErrorCode 0.
                return new Result {
                    Flag = 1,
                    Message = "禁止客户端验证！",
                    Data = 0,
                    ErrorCode = 0,
                    IpAddress = AppConfig.Current().selectDevMess.IpAddress,
                    DeviceCode = deviceType
                };
            }
            string url = VerifyReportHelper.ConvertVerificationUrl();
            var res = VerifyReportHelper.SendVefiySoftwareIdData(url, softwareId, deviceId);
            ResultCode = res.ErrorCode;
            return res;
        }

        /// <summary>
        /// 客户端验证
        /// </summary>
        /// <param name="netDev"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IResult Verify(INetDev netDev, string deviceId) {
            if (!AppConfig.Current().IsVerificationSoftware) {
                return new Result {
                    Flag = 1,
                    Message = "禁止客户端验证！",
                    Data = 0,
                    ErrorCode = 0,
                    IpAddress = netDev.IpAddress,
                    DeviceCode = netDev.DeviceType.ToString()
                };
            }
            string url = VerifyReportHelper.ConvertVerificationUrl();
            // The software id comes from the device's UCSOF value instead of a caller argument,
            // and netDev itself is passed on to the helper.
            string swid = netDev.UCSOF;
            var res = VerifyReportHelper.SendVefiySoftwareIdData(url, swid, deviceId, netDev);
            ResultCode = res.ErrorCode;
            return res;
        }
        #endregion
        #endregion
    }
}
