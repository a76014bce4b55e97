/*
 * Code-behind for the IP settings view that only loads its XAML layout. Any behaviour has to come
 * from the markup and its bound DataContext.
 */
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using DevOperate;
using PeltaNix.Model;
using TeltaRex;
using TeltaRex.Log;
 
using ToolModule.Models;
using Newtonsoft.Json;
using ToolModule.ViewModels;
using Microsoft.Win32;
using System.Windows.Threading;

namespace ToolModule.Views.Home
{
    /// <summary>
    /// IPSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class IPSettingView : UserControl
    {
        public IPSettingView()
        {
            InitializeComponent();
        }
    }
}
