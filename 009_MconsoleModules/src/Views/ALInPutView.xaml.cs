/*
 * Code-behind for a gain panel whose radio buttons act as select-only buttons. Its constructors
 * build the content and point the shared SoundControl at the panel's channel. Two handlers, for
 * mouse-down and click, share the same logic: a button can be turned on but never turned off by
 * clicking it. Turning a button off is left to other code.
 */
using DevOperate;
using Prism.Common;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using System.Windows.Input;
using AppHelper;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// ALInPutView.xaml 的交互逻辑
    /// </summary>
    public partial class ALInPutView : TitleUserControl
    {
        #region 构造方法
        public ALInPutView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SoundControl gets the type parameter together with the key the base constructor left,
        /// because this overload takes no key.
        /// </summary>
        public ALInPutView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) : base(closeAction)
        {
            InitializeComponent();
            this.MaxAction = maxAction;

            SoundControl.SetInstance(this.key, type);
            this.type = type;
            this.Titlebrush = Titlebrush;
            this.Title = "增益";
            this.TitleTemplate = this.Template_Content;

        }

        /// <summary>
        /// The base stores key, type and brush, and the shared SoundControl is then aimed at this
        /// key.
        /// </summary>
        public ALInPutView(string key, Enum_Channel_Type type, Brush Titlebrush) : base(key, type, Titlebrush)
        {
            InitializeComponent();
            DevOperate.SoundControl.SetInstance(key, type);
        }
        #endregion

        /// <summary>
        /// Two checked flags are kept here: IsChecked and the button's own Checked. If both are
        /// false, both are set and the button is redrawn. If only IsChecked is false, it alone is
        /// set. If IsChecked is already true or null, nothing changes.
        /// </summary>
        private void MCRadioButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var rb = sender as MCRadioButton;
            if (rb.IsChecked == false && rb.Checked == false)
            {
                rb.IsChecked = true;
                rb.Checked = true;
                // SetBtnState is called after the flags change so that the button's look follows
                // them.
                rb.SetBtnState();
            }
            else if (rb.IsChecked == false && rb.Checked == true)
            {
                rb.IsChecked = true;
                rb.SetBtnState();
            }
        }

        /// <summary>
        /// This repeats the mouse-down logic, so whichever event arrives first selects the button
        /// and the second one finds IsChecked already true.
        /// </summary>
        private void MCRadioButton_Click(object sender, RoutedEventArgs e)
        {
            var rb = sender as MCRadioButton;
            if (rb.IsChecked == false && rb.Checked == false)
            {
                rb.IsChecked = true;
                rb.Checked = true;
                rb.SetBtnState();
            }
            else if (rb.IsChecked == false && rb.Checked == true)
            {
                rb.IsChecked = true;
                rb.SetBtnState();
            }
        }
    }
}
