using DevOperate;
using Mconsole.Controls.Crl;
using System;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// AutoMixView.xaml 的交互逻辑: the panel its tile (AutoMixProcessView) opens.
    /// </summary>
    public partial class AutoMixView : TitleUserControl
    {
        public AutoMixView() : base()
        {
            InitializeComponent();
        }

        public AutoMixView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "自动混音";
            // The panel's window closed: its view model stops sending the device block's edits.
            Unloaded += (s, e) => (DataContext as IDisposable)?.Dispose();
        }

        public AutoMixView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            this.Title = "自动混音";
            Unloaded += (s, e) => (DataContext as IDisposable)?.Dispose();
        }
    }
}
