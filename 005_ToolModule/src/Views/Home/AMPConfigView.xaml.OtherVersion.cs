/*
 * Code-behind for the AMP configuration view. It only loads the XAML layout, so its behaviour
 * comes from the markup and whatever DataContext it is given.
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
    /// AMPConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class AMPConfigView : UserControl
    {
        public AMPConfigView()
        {
			InitializeComponent();
        }
    }
}
