using DevOperate;
using Mconsole.Commom.Enums;
using Mconsole.Controls;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.Services;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public class ExtenderViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// 图表数据
        /// </summary>
        public System.Windows.Media.PointCollection Points { get; set; }
        /// <summary>
        /// 扩展器参数
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FunctionRmsDrcModel> ExtenderList { get; set; }
        /// <summary>
        /// 选中的RMS扩展器DRC实体
        /// </summary>
        public FunctionRmsDrcModel SelectModel { get; set; }
        /// <summary>
        /// 通道名字
        /// </summary>
        public string ChannelName { get; set; }
        /// <summary>
        /// 压限器旁通
        /// </summary>
        public DelegateCommand<FunctionRmsDrcModel> BypassCommand { get; private set; }
        public override void CreateData()
        {
            ExtenderList = new System.Collections.ObjectModel.ObservableCollection<FunctionRmsDrcModel>();
            Points = new System.Windows.Media.PointCollection { new System.Windows.Point(0, 0) };
            BypassCommand = new DelegateCommand<FunctionRmsDrcModel>(Bypass_Click);
            base.InitTitle();
        }

        /// <summary>
        /// 当前通道改变需要获取的变化
        /// </summary>
        /// <param name="channel"></param>
        protected override void DevSelectChannelEvent(string channel)
        {
            MainParameterModel.Init(GainLimitModel);
        }
        public override void Dispose()
        {
        }
        /// <summary>
        /// 点击添加或删除扩展器
        /// </summary>
        /// <param name="data"></param>
        private void SelectChangeEvent(FunctionRmsDrcModel data)
        {
            bool check = data.IsChecked;
            if (check)
            {
                ExtenderList.Add(data);
            }
            else
            {
                // On uncheck, the first entry with the same attribute is removed. Checking the
                // same attribute twice adds a duplicate.
                var msg = ExtenderList.Where(i => i.AttributeName == data.AttributeName).FirstOrDefault();
                if (msg != null)
                {
                    ExtenderList.Remove(msg);
                }
            }
        }

        #region 滑块
        /// <summary>
        /// 滑块更改动作处理
        /// </summary>
        /// <param name="channel">滑块所在的通道</param>
        private void SliderChangeMethod(string channel)
        {
            if (string.IsNullOrWhiteSpace(channel) || !channel.Contains("OUT"))
                return;
            var channelC = hardwareAddress + AppConstant.SPLICED_SYMBOL + channel;
            var extenderViewModels = ExtenderList;
            if (extenderViewModels.Any())
            {
                var model = extenderViewModels.FirstOrDefault(m => m.AttributeName.ToString() == channelC);
                if (model != null)
                {
                    // Only an error count above three arms the alarm, and only for the extender
                    // whose attribute name equals the address-spliced channel.
                    if (model.SliderModel.SliderValueErrorTime > 3)
                    {
                        model.SliderModel.EnableTimingControl = true;
                    }
                }
            }
        }
        /// <summary>
        ///处理超时时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderTiemMethod(object sender, System.Timers.ElapsedEventArgs e)
        {
            var warningModels = ExtenderList.Where(c => c.SliderModel.EnableTimingControl == true);
            if (warningModels.Any())
            {
                AudioHelper.InitIQWave(Audio.GainLimitWarning, false);
                AudioHelper.Loop = true;
                AudioHelper.PlaySound();
                // The looping warning is stopped after about one second on its own thread, and
                // each armed extender is disarmed after one alert.
                var thread = new System.Threading.Thread(() =>
                {
                    System.Threading.Thread.Sleep(1000);
                    AudioHelper.Loop = false;
                    AudioHelper.StopSound();
                });
                thread.Start();
            }
            foreach (var i in warningModels)
            {
                i.SliderModel.TimingControl = true;
                i.SliderModel.EnableTimingControl = false;
            }
        }
        #endregion
        #region 功能
        /// <summary>
        /// 指令触发通道旁通
        /// </summary>
        /// <param name="SelectModel"></param>
        private void Bypass_Click(FunctionRmsDrcModel SelectModel)
        {
            // Nothing is sent unless a channel exists. The bypass command uses the Dyn type with
            // parameter 0.
            if (CheckChannelExist())
            {
                bool check = SelectModel.Bypass;
                var channel = hardwareAddress + AppConstant.SPLICED_SYMBOL + OutPutGainViewModel.Channel;
                var lockDB = SelectModel.GroupLockedViewModel.Openlocked;
                var lockAll = SelectModel.GroupLockAllViewModel.Openlocked;
                this.GetClient().ObtainApi<IQSC50Provider>(p => p.BypassWrite(changeType: Enum_Bypass_Type.Dyn,
                channel: channel, parameter: 0,
                result: SelectModel.Bypass,
                lockDB, lockAll)).Submit();
                // Open follows the bypass flag read before the request was submitted.
                if (check)
                {
                    SelectModel.Open = true;
                    _logService.Debug($"[{SelectModel.Title}]打开");
                }
                else
                {
                    SelectModel.Open = false;
                    _logService.Debug($"[{SelectModel.Title}]关闭");
                }
            }
        }
        /// <summary>
        /// 更新图表
        /// </summary>
        /// <param name="data"></param>
        private void Reset_Chart(DevOperate.ProRmsDrc data)
        {
            if (data.Linearize == Enum_Linearize_Type.Enable)
            {
                //计算Data下的扩展增益Gain
                float GainValue = 0f;
                switch (data.AttributeName)
                {
                    case Enum_RmsDrc_Attribute_Type.Attr_Exp:
                        //计算扩展增益
                        GainValue = data.RatioValue >= 0
                        ? data.RatioValue / GainLimitModel.TransFormOutExtenderRatio : data.RatioValue / Math.Abs(GainLimitModel.TransFormOutLimterRatio);
                        break;
                    case Enum_RmsDrc_Attribute_Type.Attr_Limiter:
                        //计算限制器增益
                        GainValue = data.RatioValue >= 0
                        ? data.RatioValue / GainLimitModel.TransFormOutLimterRatio : data.RatioValue / Math.Abs(GainLimitModel.TransFormOutExtenderRatio);
                        break;
                    // A DRC curve keeps a gain of 0.
                    case Enum_RmsDrc_Attribute_Type.Attr_Drc:
                        break;
                }
                data.GainValue = GainValue;
                var SelectModel = GetSelect<FunctionRmsDrcModel>();
                if (SelectModel != null && SelectModel.AttributeName == Enum_RmsDrc_Attribute_Type.Attr_Limiter)
                {
                    // With the limiter selected, the minimum main input gain becomes (1000 - slope
                    // threshold - max RMS level) / 10, rounded to one decimal. For example,
                    // threshold 200 and level 300 give 50.0.
                    GainLimitModel.MainInGainMin = Math.Round((1000 - GainLimitModel.TransFormSlopeThresholdDb - GainLimitModel.TransFormMaxRMSLevel) / 10, 1);
                }
            }
        }
        #endregion
        #region
        /// <summary>
        /// 延展器图表中节点移动
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="pos"></param>
        /// <param name="update"></param>
        public void Chart_PointMoved(int idx, System.Windows.Point pos, bool update)
        {
            SelectModel = GetSelect<FunctionRmsDrcModel>();
            if (SelectModel != null)
            {
                switch (SelectModel.AttributeName)
                {
                    //延展器
                    case Enum_RmsDrc_Attribute_Type.Attr_Exp:
                        switch (idx)
                        {
                            //阈值（X轴坐标点）
                            case 0:
                                // Expander point 0 moves the threshold, which is stored as X +
                                // 100. For example, X = -40 stores 60 before clamping.
                                SelectModel.ThresholdValue = LimitValueCheck((float)(pos.X + 100), GainLimitModel.ExtenderThresholdMax, GainLimitModel.ExtenderThresholdMin);
                                break;
                            //增益（Y轴坐标点）
                            case 1:
                                // Point 1 sets the gain as the vertical offset Y - X. For example,
                                // Y = -10 and X = -40 give 30.
                                SelectModel.GainValue = LimitValueCheck((float)(pos.Y - pos.X), GainLimitModel.ExtenderGainMax, GainLimitModel.ExtenderGainMin);
                                break;
                        }
                        break;
                    //限制器
                    case Enum_RmsDrc_Attribute_Type.Attr_Limiter:
                        switch (idx)
                        {
                            //阈值（X轴坐标点）
                            case 0:
                                // The limiter threshold is stored as raw X and clamped to the
                                // limiter bounds.
                                SelectModel.ThresholdValue = LimitValueCheck((float)pos.X, GainLimitModel.LimteThresholdMax, GainLimitModel.LimteThresholdMin);
                                break;
                            //增益（Y轴坐标点）
                            case 1:
                                SelectModel.GainValue = LimitValueCheck((float)(pos.Y - pos.X), GainLimitModel.LimitterGainMax, GainLimitModel.LimitterGainMin);
                                break;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// 阀值、增益限制
        /// </summary>
        /// <param name="value"></param>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <returns></returns>
        private float LimitValueCheck(float value, float max, float min)
        {
            // A bypassed model always gets 0. Otherwise the value is clamped into [min, max], and
            // the max check is applied first.
            return SelectModel.Bypass ? 0 : value > max ? max : value < min ? min : value;
        }
        #endregion


        /// <summary>
        /// 扩展器参数变化
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        private void RmsDrcChangeMethod(string key, RmsDrcModel data)
        {
            //图表
            this.UIInvoke(() =>
            {
                // The chart updates only when the key equals the hardware address spliced with the
                // channel cached under the SPLICED_SYMBOL key. The points are cloned so the chart
                // does not share the source collection.
                var channel = hardwareAddress + AppConstant.SPLICED_SYMBOL + AppCache.Read<string>(AppConstant.SPLICED_SYMBOL);
                if (key == channel)
                {
                    if (ExtenderList != null)
                        Points = data.GraphGroupViewModel.Points.Clone();
                }
            });
        }
        /// <summary>
        /// 压限器BY功能开关变化
        /// </summary>
        /// <param name="channal"></param>
        private void BypassChangeMethod(string channal)
        {
            foreach (var extenderModel in ExtenderList)
            {
                if (channal == extenderModel.AttributeName.ToString())
                {
                    extenderModel.Bypass = extenderModel.Bypass;
                }
            }
        }
    }
}
