using DevOperate.MessageBox;
using Mconsole.Modules.Common;
using Mconsole.Modules.Common.Enums;
using Mconsole.Modules.Common.Helper;
using Mconsole.Modules.Dialogs;
using Mconsole.Modules.Dialogs.MessageBox;
using Mconsole.Modules.Dialogs.UpgradeModdulePackage;
using Mconsole.Modules.Domain;
using Mconsole.Modules.Models;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.FunctionModule.FunctionChildModule.SpeakerPreset
{
    /// <summary>
    /// Interaction logic for PresetSelectView.xaml
    /// </summary>
    public partial class PresetSelectView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; preset choice is handled through the markup's bindings.
        /// </summary>
        public PresetSelectView()
        {
            InitializeComponent();
        }
    }
}
