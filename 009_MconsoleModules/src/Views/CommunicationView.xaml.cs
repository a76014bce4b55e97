/*
 * Code-behind for the communication view. It builds the XAML content and routes SizeChanged to
 * OnSizeChanged.
 */
using System.Windows;
using System.Windows.Controls;
using Mconsole.Modules.ViewModels;
using Prism.Events;
using Prism.Ioc;

namespace Mconsole.Modules.Views
{
    /// <summary>
    ///     CommunicationView.xaml 的交互逻辑
    /// </summary>
    public partial class CommunicationView
    {
        public CommunicationView()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        }
    }
}
