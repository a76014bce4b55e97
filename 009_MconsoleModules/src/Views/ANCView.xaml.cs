/*
 * Code-behind of the panel whose title is "降噪". Every constructor builds the XAML layout. The two
 * with arguments also set the title and take the panel's actions, channel type and title brush.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using System;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// ANCView.xaml 的交互逻辑: the panel its tile (ANCProcessView) opens.
    /// </summary>
    public partial class ANCView : TitleUserControl
    {
        public ANCView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes only closeAction to the base and sets MaxAction, type and Titlebrush itself. The
        /// keyed constructor instead hands its values to the base.
        /// </summary>
        public ANCView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "降噪";
        }

        public ANCView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            this.Title = "降噪";
        }
    }
}
