/*
 * Extends BorderButton with two dependency properties, a Title string and a TitleBrush, that can
 * be set or bound per item; the constructor only loads the XAML content.
 */
using Calvonia.Controls.Crl;
using System.Windows;
using System.Windows.Media;

namespace Calvonia.Modules.Views.Control
{
    /// <summary>
    /// FIRItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class FIRItemControl : BorderButton
    {
        /// <summary>
        /// Registered without metadata, so the value is null until set and a change runs no code in
        /// this class.
        /// </summary>
        public static readonly DependencyProperty TitleProperty
    = DependencyProperty.Register("Title", typeof(string), typeof(FIRItemControl));
        public static readonly DependencyProperty TitleBrushProperty
       = DependencyProperty.Register("TitleBrush", typeof(Brush), typeof(FIRItemControl));
        public FIRItemControl()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }


        public Brush TitleBrush
        {
            get { return (Brush)this.GetValue(TitleBrushProperty); }
            set { this.SetValue(TitleBrushProperty, value); }
        }

    }
}
