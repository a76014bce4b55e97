using System.Windows.Controls;

namespace Mconsole.Modules.Dialogs
{
    /// <summary>
    /// A meeting device's EQ bands, edited in place; OK writes them to the device.
    /// </summary>
    public partial class EQWindow : UserControl
    {
        public EQWindow()
        {
            InitializeComponent();
        }
    }
}
