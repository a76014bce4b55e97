/*
 * Speaker panel for one channel: the keyed constructor creates a SpeakerViewModel on "Speaker"
 * plus the key with the title brush, and releasing a slider runs FunctionCommand with that
 * slider's item.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// SpeakerView.xaml 的交互逻辑
    /// </summary>
    public partial class SpeakerView : TitleUserControl
    {
        public SpeakerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The key comes from Global.keylist for the channel type; close and max are stored after
        /// the chain.
        /// </summary>
        public SpeakerView(Action closeAction, Action maxAction, Enum_Channel_Type type, Brush Titlebrush) 
            : this(DataHandle.GetOutputKey(Global.keylist, type),type,Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        public SpeakerView(string key, Enum_Channel_Type type, Brush Titlebrush) : 
            this()
        {
            DataContext = new SpeakerViewModel("Speaker" + (string)key.Clone(),Titlebrush);
        }

        /// <summary>
        /// A speaker's slider was let go: the panel sends that speaker's gain.
        /// </summary>
        private void Slider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            (DataContext as SpeakerViewModel)?.FunctionCommand.Execute((sender as FrameworkElement)?.DataContext);
        }
        
    }
}
