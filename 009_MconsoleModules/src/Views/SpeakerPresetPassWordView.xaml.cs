using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The password a preset file was created with, asked before the file is imported.
    /// </summary>
    public partial class SpeakerPresetPassWordView : UserControl
    {
        public SpeakerPresetPassWordView()
        {
            InitializeComponent();
        }
    }
}
