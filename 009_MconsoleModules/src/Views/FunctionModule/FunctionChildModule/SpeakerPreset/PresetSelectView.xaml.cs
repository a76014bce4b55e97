/*
 * Code-behind for PresetSelectView. Its constructor only builds the content declared in the XAML,
 * with no added logic.
 */
using System.Windows.Controls;

namespace Mconsole.Modules.Views.FunctionModule.FunctionChildModule.SpeakerPreset
{
    /// <summary>
    /// Interaction logic for PresetSelectView.xaml
    /// </summary>
    public partial class PresetSelectView : UserControl
    {
        public PresetSelectView()
        {
            InitializeComponent();
        }
    }
}
