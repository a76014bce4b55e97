/*
 * Noise gate panel for one channel. The keyed constructor creates a NoiseGateViewModel on
 * "NoiseGate" plus the key. It seeds the chart's pins 1 and 2 from the stored attack and release
 * thresholds for this key and Global.deskModel. Dragging a pin feeds the thresholds back to the
 * view model.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Fun;
using Mconsole.Modules.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// NoiseGateView.xaml 的交互逻辑
    /// </summary>
    public partial class NoiseGateView : TitleUserControl
    {
        public NoiseGateView()
        {
            InitializeComponent();
          
        }

        public NoiseGateView(Action closeAction, Action maxAction,Enum_Channel_Type type, Brush Titlebrush) 
             : this(DataHandle.GetOutputKey(Global.keylist,type), type, Titlebrush)
        {
            base.closeAction = closeAction;
            base.maxAction = maxAction;
        }

        public NoiseGateView(string key, Enum_Channel_Type type, Brush Titlebrush) :this()
        {
            DataContext = new NoiseGateViewModel("NoiseGate" + (string)key.Clone(),Titlebrush);
            // The stored values are cast to int before seeding, so fractions are dropped.
            chart.SetPin(1, (int)DataHandle.GetNoiseGateSetting("NoiseGate" + key + NoiseGateViewModel.attackThrd, Global.deskModel));
            chart.SetPin(2, (int)DataHandle.GetNoiseGateSetting("NoiseGate" + key + NoiseGateViewModel.releaseThrd, Global.deskModel));
            chart.gradientStroke = Titlebrush;
        }


        #region 更新DataContext
        /// <summary>
        /// X drives the attack threshold and Y the release threshold. Each is cast to int, which
        /// truncates toward zero: (−12.7, −40.2) gives −12 and −40.
        /// </summary>
        private void chart_PointMoved(int idx, Point pos, bool update)
        {
            var viewmodel = DataContext as NoiseGateViewModel;
            if (viewmodel == null) return;
            switch (update)
            {
                // While dragging, only the Change properties are set.
                case true:
                    viewmodel.ChangeAttackThrd = (int)pos.X;
                    viewmodel.ChangeReleaseThrd = (int)pos.Y;
                    break;
                // When the drag ends, the AttackThrd and ReleaseThrd properties themselves are
                // set.
                case false:
                    viewmodel.AttackThrd = (int)pos.X;
                    viewmodel.ReleaseThrd = (int)pos.Y;
                    break;
            }
        }
        #endregion
        private void ScrollViewer_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void ScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {

        }
    }
}
