using Prism.Ioc;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// SourceProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class SourceProcessView 
    {
        public SourceProcessView()
        {
            // Handlers are attached before InitializeComponent. This view sets no DataContext in
            // code.
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(this.OnSizeChanged);
            this.SourceInitialized += new System.EventHandler(this.OnSourceInitialized);
            InitializeComponent();
        }
    }
}
