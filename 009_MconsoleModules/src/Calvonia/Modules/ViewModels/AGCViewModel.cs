using DevOperate;
using Calvonia.Commom;
using Calvonia.Modules.Models.FunctionModule;
using Calvonia.RBAC.Models;
using Prism.Commands;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Timer = System.Timers.Timer;
using AGCModel = Calvonia.Modules.Models.FunctionModule.AGCModel;

namespace Calvonia.Modules.ViewModels
{
    public class AGCViewModel : FunctionViewModelBase
    {
        #region Property
        public ObservableCollection<AGCModel> AGCList { get; set; } = new ObservableCollection<AGCModel>();
        public AGCModel SelectModel { get; set; } = new AGCModel();

        public string ChannelName { get; set; } = "输入";

        #endregion

        #region DelegateCommand
        public DelegateCommand<AGCModel> BypassCommand { get; private set; }


        #endregion

        #region Method

        public override void CreateData()
        {


            // Copies the new values into the existing item so bindings on it stay attached; if no
            // item has the key, nothing happens.
            dm.ModelChangeEvent += (a, b) =>
            {
                AGCList.FirstOrDefault(item => item.BindingKey == a)?.Copy(b);
            };
            dm.SelectChangeEvent += SelectChangeEvent;
            dm.SliderChangeMethod += SliderChangeMethod;
            dm.SliderTiemMethod += SliderTiemMethod;
            // Delayed change-backs from VM go to RmsDrcChangeMethod with the key and the
            // device-side model.
            VM.Delay500ChangBack += (a, b) =>
            {
                RmsDrcChangeMethod(a, b);
            };
            BypassCommand = new DelegateCommand<AGCModel>(Bypass_Click);

        }
        /// <summary>
        /// A channel switch reloads through Sync, matching the AFC screen.
        /// </summary>
        protected override void DevSelectChannelEvent(string channel)
        {
            dm.Sync();
        }
        //界面数据赋值
        private void SelectChangeEvent(AGCModel data)
        {

            SelectModel = data;

        }
        //控件值变化事件
        private void SliderChangeMethod(string channel)
        {
            this.RefreshView();

        }
        //控件变化计时器事件
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
        }

        #region 对应3个参数的Bypass
        private void Bypass_Click(AGCModel SelectModel)
        {
            RefreshView();
        }
        #endregion

        #region 折点图表操作
        private void Reset_Chart(ProAGC data)
        {
        }
        public void Chart_PointMoved(int idx, Point pos, bool update)
        {
        }
        #region 各控件变化后的参数合法性验证
        /// <summary>
        /// Clamps into [min, max]; for example 12 with max 10 and min 0 gives 10. When min &gt; max
        /// the second check wins and min is returned.
        /// </summary>
        private float LimitValueCheck(float value, float max, float min)
        {


            //处理可能超出控件数值范围的值
            if (value > max)
            {
                value = max;//设定为滑块上限值
            }

            if (value < min)
            {
                value = min;//设定为滑块下限值
            }

            return value;
        }
        #endregion

        #endregion

        #region 设备上参数变化后的更新操作

        private void RmsDrcChangeMethod(string key, DevOperate.AGCModel data)
        {
        }

        private void BypassChangeMethod(string channal)
        {
        }
        #endregion



        #endregion
    }
}
