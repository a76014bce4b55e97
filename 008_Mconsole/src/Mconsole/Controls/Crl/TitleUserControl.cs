/*
 * A templated panel whose style supplies a title bar with title text, a background rectangle,
 * extra title content, and max and close buttons. The bar's buttons call the actions held in
 * maxAction and closeAction, which the constructors or MaxAction set. Subclasses read key and type
 * to know which device and channel the panel serves. Title, Titlebrush and TitleTemplate are
 * dependency properties so that the template can bind to them.
 */
using System;
using DevOperate;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Panel with a title bar (background, title text, title content, maximize and close buttons)
    /// above its content; the bar comes from the template in Themes/Generic.xaml.
    /// </summary>
    [TemplatePart(Name = "titleText", Type = typeof(TextBlock))]
    [TemplatePart(Name = "titleBar_Bg", Type = typeof(Rectangle))]
    [TemplatePart(Name = "btnMax", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "btnClose", Type = typeof(ButtonBase))]
    public class TitleUserControl : UserControl
    {
        /// <summary>
        /// These are registered without metadata, so each defaults to null until it is set.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(TitleUserControl));
        public static readonly DependencyProperty TitlebrushProperty = DependencyProperty.Register("Titlebrush", typeof(Brush), typeof(TitleUserControl));
        public static readonly DependencyProperty TitleTemplateProperty = DependencyProperty.Register("TitleTemplate", typeof(object), typeof(TitleUserControl));

        protected Action closeAction;
        protected Action maxAction;
        /// <summary>
        /// Key of the device the panel shows.
        /// </summary>
        protected string key;
        /// <summary>
        /// Channel type the panel edits.
        /// </summary>
        protected Enum_Channel_Type type;

        /// <summary>
        /// The shell window; its key names the device shown.
        /// </summary>
        protected MCWindow mWindow
        {
            // Null when there is no Application or the main window is not an MCWindow.
            get { return Application.Current?.MainWindow as MCWindow; }
        }

        static TitleUserControl()
        {
            // Points the default style key at this type, so the theme style for TitleUserControl
            // is applied instead of UserControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleUserControl), new FrameworkPropertyMetadata(typeof(TitleUserControl)));
        }

        /// <summary>
        /// Leaves both actions null, so the buttons do nothing until MaxAction is set or a subclass
        /// sets closeAction.
        /// </summary>
        public TitleUserControl()
        {
        }

        public TitleUserControl(Action closeAction)
        {
            this.closeAction = closeAction;
        }

        public TitleUserControl(Action closeAction, Enum_Channel_Type type)
        {
            this.closeAction = closeAction;
            this.type = type;
        }

        public TitleUserControl(string key, Enum_Channel_Type type, Brush titlebrush)
        {
            this.key = key;
            this.type = type;
            Titlebrush = titlebrush;
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Brush Titlebrush
        {
            get { return (Brush)GetValue(TitlebrushProperty); }
            set { SetValue(TitlebrushProperty, value); }
        }

        /// <summary>
        /// Content shown in the title bar beside the title.
        /// </summary>
        public object TitleTemplate
        {
            get { return GetValue(TitleTemplateProperty); }
            set { SetValue(TitleTemplateProperty, value); }
        }

        public Action MaxAction
        {
            get { return maxAction; }
            set { maxAction = value; }
        }

        protected TextBlock titleText
        {
            // ApplyTemplate first makes sure the template parts exist even before the control is
            // loaded. The result is null if the template has no such part.
            get { ApplyTemplate(); return GetTemplateChild("titleText") as TextBlock; }
        }

        protected Rectangle titleBar_Bg
        {
            get { ApplyTemplate(); return GetTemplateChild("titleBar_Bg") as Rectangle; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("btnMax") is ButtonBase max)
                max.Click += (s, e) => maxAction?.Invoke();
            if (GetTemplateChild("btnClose") is ButtonBase close)
                close.Click += (s, e) => closeAction?.Invoke();
        }
    }
}
