using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The amplifier's main gain and its inputs (InPutSettingViewModel).
    /// </summary>
    public partial class InPutSettingView : UserControl
    {
        public InPutSettingView()
        {
            InitializeComponent();
        }
    }
}
