using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Log;
using Mconsole.Commom.QtyControl;
using Prism.Commands;
using Prism.Common;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Timers;

namespace Mconsole.Modules.ViewModels.Wins.Group.Crl
{
    /// <summary>
    /// Handles one channel's delay: unit choice, bypass, reset and copying the delay to grouped
    /// devices.
    /// </summary>
    internal class DelayCrlViewModel : CrlViewModelBase
    {
        #region 命令
        public DelegateCommand<ProDelay> DelayBypassCommand { get => new DelegateCommand<ProDelay>(DelayBypass_Click); }
        public DelegateCommand<ProDelay> ResetCommand { get => new DelegateCommand<ProDelay>(Reset_Click); }
        #endregion

        #region 属性
        private ProDelay _delay;
        public ProDelay Delay
        {
            get { return _delay; }
            set { SetProperty(ref _delay, value); }
        }

        private string _delayUnit;
        public string DelayUnit
        {
            get { return _delayUnit; }
            set { SetProperty(ref _delayUnit, value); }
        }

        private bool _ftUnitSelect;
        public bool Ft_Unit_IsSelect
        {
            get { return _ftUnitSelect; }
            set { SetProperty(ref _ftUnitSelect, value); }
        }

        private bool _mUnitSelect;
        public bool M_Unit_IsSelect
        {
            get { return _mUnitSelect; }
            set { SetProperty(ref _mUnitSelect, value); }
        }

        private bool _msUnitSelect;
        public bool Ms_Unit_IsSelect
        {
            get { return _msUnitSelect; }
            set { SetProperty(ref _msUnitSelect, value); }
        }

        private bool _isOnALL;
        public bool IsOnALL
        {
            get { return _isOnALL; }
            set { SetProperty(ref _isOnALL, value); }
        }


        #endregion

        #region 方法重载
        public override void CreateData(IParameters parameter)
        {
            // The delay is cloned only on the first call, so edits change the copy and not the
            // device's stored value until it is sent.
            if (_delay == null)
            {
                _delay = CurDevRel.delay[(int)this.ChannelType].Clone();
                IsOnALL = DevExtManager.IsEnableDevExt(Enum_DevExtent.Delay_ALL, CurMess.b_sDevType, CurDevRel.devExts);
            }
            // Each call subscribes again, and Dispose removes the subscriptions, so every
            // CreateData must be paired with a Dispose.
            this.EventAggregator.GetEvent<ModulChangeByChangeDevEvent>().Subscribe(SliderChangeMethod);
            this.EventAggregator.GetEvent<SlideUpEvent>().Subscribe(SliderTiemMethod);
        }

        public override void Dispose()
        {
            this.EventAggregator.GetEvent<ModulChangeByChangeDevEvent>().Unsubscribe(SliderChangeMethod);
            this.EventAggregator.GetEvent<SlideUpEvent>().Unsubscribe(SliderTiemMethod);
        }
        #endregion

        #region 滑块变化
        private void SliderChangeMethod(string channel)
        {
        }
        #endregion

        #region 滑块赋值
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 旁通 
        /// </summary>
        private void DelayBypass_Click(ProDelay value)
        {
        }
        /// <summary>
        /// 复位 
        /// </summary>
        private void Reset_Click(ProDelay value)
        {
            // The delay is reset first and then copied to every grouped device, so the others
            // receive the reset value.
            ResetDelay(value, this.ChannelType, curPreset.GetChannel(this.ChannelType).paramInfos);
            GroupSetValue();
        }
        /// <summary>
        /// 复位
        /// </summary>
        private void ResetDelay(ProDelay model, Enum_Channel_Type channelType, List<ParamModel> paramList)
        {
            List<ParamModel> enParams = new List<ParamModel>();

            // Only parameters that IsModelChanged reports are sent to the device; if nothing
            // changed, nothing is sent.
            if (model.IsModelChanged(ref enParams))
            {
                // 放可通信数据同步
                DevManager.SetProAsync(enParams);
            }
            // Delay is replaced with a fresh clone of the device's stored delay, which raises a
            // change notification for the view.
            Delay = CurDevRel.delay[(int)channelType].Clone();
        }
        /// <summary>
        /// 当前滑块值给全部
        /// </summary>
        private void GroupSetValue()
        {
            // Copies this channel's stored delay to every device that GetGuids returns for this
            // guid, and then saves them all to the database.
            var _delDefDBModel = CurDevRel.delay[(int)this.ChannelType];
            Dictionary<string, List<DevOperate.ParamModel>> datas = new Dictionary<string, List<DevOperate.ParamModel>>();
            OnlySaveAsync onlySaveAsync = new OnlySaveAsync();
            onlySaveAsync.AddList(CurMess, Enum_AsyncType.SaveDatabase);
            foreach (var item in DBManager.dBManager.GetGuids(CurMess, Enum_Pro.Delay, guid))
            {
                // datas holds one entry per loop pass; it is cleared so that the previous device's
                // parameters do not carry over.
                datas.Clear();
                var oldBasePar = _delDefDBModel.BaseParamEx();
                datas[item.Item1] = oldBasePar;
                List<DevOperate.ParamModel> ports = new List<ParamModel>();
                var _preset = SingleCommon.GetCombinePreset(CurMess, item.Item2, item.Item1, Layers_Type.Combine_Preset_Info);
                // Devices that have no combined preset are skipped, so they are neither set nor
                // saved.
                if (_preset == null)
                {
                    continue;
                }
                ProDelay tempDelay = new ProDelay(this.ChannelType);
                // The temp delay starts from the target device's preset values, is reset, and is
                // then loaded with this device's base values, so ports lists only the values that
                // differ.
                tempDelay.GetBaseParamEx(_preset.AllParams());
                ResetDelay(tempDelay, ChannelType, _preset.GetChannel(this.ChannelType).paramInfos);
                tempDelay.GetBaseParamEx(datas[item.Item1]);
                tempDelay.IsModelChanged(ref ports);

                if (ports.Count > 0)
                {
                    DevManager.SetPro(item.Item2, ports);
                }

                // ports is added even when empty, so every device that reaches this line is
                // included in the save.
                onlySaveAsync.AddList(item.Item2, ports);
            }


            //保存数据库
            onlySaveAsync.ShartSave();
        }
    }
}
