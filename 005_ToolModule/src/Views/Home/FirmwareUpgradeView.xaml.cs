/*
 * Code-behind for the firmware upgrade tool view, which does nothing beyond loading its XAML
 * layout. The class is named FirmwareUpgradeToolView, so the XAML and any registrations must use
 * that name rather than the file name.
 */
using DevOperate;
using TeltaRex;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Services.Dialogs;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using ToolModule.Event;
using ToolModule.Models;
using ToolModule.ViewModels;
using Microsoft.Win32;
using System.Windows.Threading;
using PeltaNix.Model;
using System.Net.Sockets;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// FirmwareUpgradeView.xaml 的交互逻辑
    /// </summary>
    public partial class FirmwareUpgradeToolView : UserControl
    {
        #region Construct

        public FirmwareUpgradeToolView()
        {
			InitializeComponent();

           
        }

        #endregion

    }
}
