/*
 * Code-behind for the echo-cancellation panel, which is a TitleUserControl. Depending on the
 * overload, a constructor builds the XAML content and sets the title, template, brush and close or
 * maximize actions. Both the window-style overload and the keyed overload also point the shared
 * SoundControl at this panel's channel, so that the controls inside edit that channel.
 */
using DevOperate;
using Prism.Common;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using AppHelper;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// AECView.xaml 的交互逻辑
    /// </summary>
    public partial class AECView : TitleUserControl
    {
        #region 构造方法
        public AECView() : base()
        {
            InitializeComponent();
        }

        public AECView(Action action, Enum_Channel_Type type) : base(action, type)
        {
            InitializeComponent();
            this.Title = "回声消除";
            this.TitleTemplate = this.Template_Content;
        }

        /// <summary>
        /// This is the window-style overload: the close action goes to the base, and the maximize
        /// action, channel type and title brush are stored here.
        /// </summary>
        public AECView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "回声消除";
            this.TitleTemplate = this.Template_Content;
            // This overload takes no key, so this.key is whatever value the base(closeAction)
            // constructor left.
            SoundControl.SetInstance(this.key, this.type);
        }


        /// <summary>
        /// Key, type and brush are handled by the base; only the shared SoundControl is re-pointed
        /// here, so that later edits go to this key's channel.
        /// </summary>
        public AECView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            DevOperate.SoundControl.SetInstance(key, type);
        }
        #endregion
    }
}
