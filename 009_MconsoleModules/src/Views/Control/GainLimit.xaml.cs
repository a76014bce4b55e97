/*
 * Handles a button click by reading the FIR_EQModel bound under the FormModel token and passing
 * its Type to setMinMax.
 */
using Mconsole.Commom.Utils;
using Mconsole.Controls.Crl;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Control
{
    /// <summary>
    /// GainLimit.xaml 的交互逻辑
    /// </summary>
    public partial class GainLimit : System.Windows.Controls.UserControl
    {
        public GainLimit()
        {
            InitializeComponent();
        }

        private void MCButton_Click(object sender, RoutedEventArgs e)
        {
            var btn = (MCButton)sender;
            // The as cast yields null for any other token type, and in that case the click does
            // nothing.
            var dynamicTokens = XamlHelper.GetDynamicTokens(btn, "FormModel") as Mconsole.Modules.Models.FIR.FIR_EQModel;
            if (dynamicTokens != null)
                this.setMinMax(dynamicTokens.Type);
        }
    }
}
