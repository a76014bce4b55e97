/*
 * Code-behind of a GainButton-derived input gain view; it loads its XAML, and the rest comes from
 * GainButton and the markup.
 */
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// InPutGainView.xaml 的交互逻辑
    /// </summary>
    public partial class InPutGainView : GainButton
    {
        public InPutGainView()
        {
            InitializeComponent();
        }
    }
}
