/*
 * Code-behind for APMParamSettingView. Its constructor only builds the XAML-declared content, and
 * it adds no handlers, properties or state of its own.
 */
using Mconsole.Modules.Models;
using Prism.Events;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins.AMP
{
    /// <summary>
    /// Interaction logic for APMParamSettingView.xaml
    /// </summary>
    public partial class APMParamSettingView : UserControl
    {
        public APMParamSettingView()
        {
            InitializeComponent();
        }
    }
}
