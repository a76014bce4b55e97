/*
 * Preset lock dialog built on DialogUserControl; its constructor only loads the XAML, which
 * attaches the password box's preview text input event to this class.
 */
using Mconsole.Controls.Crl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// PresetLockView.xaml 的交互逻辑
    /// </summary>
    public partial class PresetLockView : DialogUserControl
    {
        public PresetLockView()
        {
            InitializeComponent();
        }
        private void PasswordBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }
    }
}
