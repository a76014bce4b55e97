using Calvonia.Modules.Models;
using DevOperate;
using Mconsole.Services;
using Prism.Commands;
using Prism.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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

        /// <summary>
        /// The devices of the group (the first is the one shown) and the channel key of their
        /// delay stores (DevMess.Get_Delay_For_Type) this control sets.
        /// </summary>
        private readonly List<DeviceMenuModel> _devices;
        private readonly Timer _sliderTime = new Timer(200) { AutoReset = false };

        public DelayCrlViewModel(IEnumerable<DeviceMenuModel> devices, Enum_Channel_Type channelType, string channel)
        {
            _devices = devices.ToList();
            ChannelType = channelType;
            guid = channel;
        }

        public string Channel => guid;
        public override DevRelatedInfo CurDevRel => _devices[0].DevRelated;
        public override DevMess CurMess => _devices[0].DevMess;

        #region 方法重载
        public override void CreateData(IParameters parameter)
        {
            // The delay is cloned only on the first call, so edits change the copy and not the
            // device's stored value until it is sent.
            if (_delay == null)
            {
                _delay = (ProDelay)CurMess.Get_Delay_For_Type(ChannelType)[guid].Clone();
                IsOnALL = _delay.Delay.Bypass != 0;
            }
            // Each call subscribes again, and Dispose removes the subscriptions, so every
            // CreateData must be paired with a Dispose.
            _delay.Delay.PropertyChanged += Delay_PropertyChanged;
            _sliderTime.Elapsed += SliderTiemMethod;
        }

        public override void Dispose()
        {
            _delay.Delay.PropertyChanged -= Delay_PropertyChanged;
            _sliderTime.Elapsed -= SliderTiemMethod;
            _sliderTime.Stop();
        }

        private void Delay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DevOperate.Delay.Time) || e.PropertyName == nameof(DevOperate.Delay.Bypass) || e.PropertyName == nameof(DevOperate.Delay.Unit))
                SliderChangeMethod(guid);
        }
        #endregion

        #region 滑块变化
        /// <summary>
        /// A change of the shown delay (re)starts a short timer, so a slider drag is sent to the
        /// group once it rests.
        /// </summary>
        private void SliderChangeMethod(string channel)
        {
            _sliderTime.Stop();
            _sliderTime.Start();
        }
        #endregion

        #region 滑块赋值
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            GroupSetValue();
        }
        #endregion

        /// <summary>
        /// 旁通 
        /// </summary>
        private void DelayBypass_Click(ProDelay value)
        {
            if (value == null) return;
            // Bypass 1 means delay Off; the change is sent to the group.
            value.Delay.Bypass = value.Delay.Bypass == 0 ? (byte)1 : (byte)0;
        }
        /// <summary>
        /// 复位 
        /// </summary>
        private void Reset_Click(ProDelay value)
        {
            // The delay is reset first and then copied to every grouped device, so the others
            // receive the reset value.
            ResetDelay(value);
            GroupSetValue();
        }
        /// <summary>
        /// 复位
        /// </summary>
        private void ResetDelay(ProDelay model)
        {
            // The delay is set Off with value 0.
            model.Delay.Bypass = 1;
            model.Delay.Time = 0;
        }
        /// <summary>
        /// 当前滑块值给全部
        /// </summary>
        private void GroupSetValue()
        {
            // Copies the shown delay into this channel's stored delay of every device of the
            // group and sends it to that device.
            _sliderTime.Stop();
            foreach (DeviceMenuModel item in _devices)
            {
                // Devices that have no such channel are skipped.
                if (item.DevMess?.Get_Delay_For_Type(ChannelType)?.TryGetValue(guid, out ProDelay tempDelay) != true)
                {
                    continue;
                }
                tempDelay.Delay.Time = _delay.Delay.Time;
                tempDelay.Delay.Bypass = _delay.Delay.Bypass;
                tempDelay.Delay.Unit = _delay.Delay.Unit;
                DevOperateRelevantMethod.Instance?.SendDelay(item.DevRelated, tempDelay);
            }
        }
    }
}
