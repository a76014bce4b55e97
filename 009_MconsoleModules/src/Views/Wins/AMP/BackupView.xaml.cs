/*
 * Code-behind for BackupView. Its constructor only builds the content declared in XAML, and the
 * class keeps no state.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins.AMP
{
    /// <summary>
    /// Interaction logic for BackupView.xaml
    /// </summary>
    public partial class BackupView : UserControl
    {
        public BackupView()
        {
            InitializeComponent();
        }
    }
}
