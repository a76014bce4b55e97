/*
 * Code-behind of a GainButton-derived output gain view; it loads its XAML, and the rest comes from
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
    /// OutPutGainView.xaml 的交互逻辑
    /// </summary>
    public partial class OutPutGainView : GainButton
    {
        public OutPutGainView()
        {
            InitializeComponent();
        }

        private void OutPutGainView_Loaded(object sender, RoutedEventArgs e)
        {
           
        }


    }
}
