/*
 * Code-behind for the tool's main user control, whose constructor builds the layout declared in
 * XAML through InitializeComponent and performs no other setup.
 */
using DevOperate.MessionService;
using TeltaRex;
using TeltaRex.Events;
using TeltaRex.Helper;
using TeltaRex.Model;
using Mconsole.Controls;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using System.Windows.Controls;

namespace ToolModule.Views
{
    /// <summary>
    /// ToolMainView.xaml 的交互逻辑
    /// </summary>
    public partial class ToolMainView : UserControl
    {
        private IRegionManager _regionManager = null;

        public ToolMainView()
        {
            InitializeComponent();
        }
    }
}
