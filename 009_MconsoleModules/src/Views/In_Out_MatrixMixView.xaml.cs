/*
 * Hosts the input/output matrix mix panel as a TitleUserControl; each constructor only loads the
 * XAML through InitializeComponent, so the panel's content comes from its markup.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using System;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// In_Out_MatrixMixView.xaml 的交互逻辑
    /// </summary>
    public partial class In_Out_MatrixMixView : TitleUserControl
    {
        public In_Out_MatrixMixView()
        {
            InitializeComponent();
        }
        public In_Out_MatrixMixView(Action closeAction, Action maxAction, Enum_Channel_Type type)
        {
            InitializeComponent();


        }
        public In_Out_MatrixMixView(string key, Enum_Channel_Type type, Brush Titlebrush)
        {
            InitializeComponent();
        }
    }
}
