/*
 * Input gain panel for one channel. Every constructor chains down to the parameterless one, which
 * loads the XAML and disposes the view model on unload. The keyed constructor builds an
 * InPutViewModel for "InputGain" plus the key, binds its InGainList to the grid and tints the icon
 * and source list with the title brush.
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
    /// InPutView.xaml 的交互逻辑
    /// </summary>
    public partial class InPutView : TitleUserControl
    {
        public InPutView()
        {
            InitializeComponent();
            // The panel closes with its window: it stops sending for the device's gains.
            Unloaded += (s, e) => (DataContext as InPutViewModel)?.Dispose();

        }

        /// <summary>
        /// The key comes from Global.keylist for the channel type, and the close and max actions
        /// are stored only after the whole chain has run.
        /// </summary>
        public InPutView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) 
            : this(DataHandle.GetOutputKey(Global.keylist,type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        public InPutView(string key, Enum_Channel_Type type, Brush Titlebrush) 
            : this()
        {
            // A null key throws here at Clone.
            DataContext = new InPutViewModel("InputGain" + (string)key.Clone());
            gc_GainList.ItemsSource = (DataContext as InPutViewModel).InGainList;
            // The icon's geometry depends on the channel type, and its fill on the title brush.
            pathInput.Data=DataHandle.GetBrush(type);
            pathInput.Fill = Titlebrush;
            cbb.BorderBrush = Titlebrush;
        }

        /// <summary>A source picked in the list goes to the view model's source step.</summary>
        private void cbb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as InPutViewModel)?.SetingModelCommand.Execute(cbb.SelectedItem as ProInSrc);
        }
    }
}
