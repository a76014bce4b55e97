/*
 * Matrix mix panel for one channel; the keyed constructor creates a MatrixMixViewModel on
 * "MatrixMix" plus the key with the title brush, and the two-action constructor also stores close
 * and max.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// MatrixMixView.xaml 的交互逻辑
    /// </summary>
    public partial class MatrixMixView : TitleUserControl
    {
        public MatrixMixView()
        {
            InitializeComponent();
        }

        public MatrixMixView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) 
            : this(DataHandle.GetOutputKey(Global.keylist,type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        public MatrixMixView(string key, Enum_Channel_Type type, Brush Titlebrush) :this()
        {
            // Unlike the other panels, the key is joined without Clone; a null key gives just
            // "MatrixMix".
            DataContext = new MatrixMixViewModel("MatrixMix" + key, Titlebrush);
        }
    }
}
