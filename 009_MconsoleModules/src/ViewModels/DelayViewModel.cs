using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvonia.Modules.Models.FunctionModule;
using DevOperate;
using Mconsole.Services;
using Prism.Commands;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the delay panel: the delays of the panel's channel type, a row's typed time
    /// sent by its command; per-channel bypass and reset, plus all-channel on/off and reset, each
    /// change sent once by the panel's command.
    /// </summary>
    public class DelayViewModel : FunctionViewModelBase
    {
        public DelayViewModel(string key, Enum_Channel_Type type)
        {
            Key = key;
            ChannelType = type;
            CreateData();
        }

        /// <summary>
        /// 全部On/Off
        /// </summary>
        public DelegateCommand OnOffAllCommand { get; private set; }

        /// <summary>
        /// 全部Reset
        /// </summary>
        public DelegateCommand ResetAllCommand { get; private set; }


        /// <summary>A row's typed time goes to the device.</summary>
        public DelegateCommand<ProDelay> DelayCommand { get; private set; }

        /// <summary>
        /// Bypass设置
        /// </summary>
        public DelegateCommand<ProDelay> DelayBypassCommand { get; private set; }

        /// <summary>
        /// Reset重置
        /// </summary>
        public DelegateCommand<ProDelay> ResetCommand { get; private set; }

        /// <summary>
        /// 列表数据
        /// </summary>
        public ObservableCollection<DelayItemModel> DelayList { get; set; }

        /// <summary>
        /// 延时单位
        /// </summary>
        public string DelayUnit { get; set; } = "m";

        /// <summary>
        /// 单位选择框选中状态
        /// </summary>
        public bool Ft_Unit_IsSelect { get; set; } = true;

        public bool M_Unit_IsSelect { get; set; } = true;

        public bool Ms_Unit_IsSelect { get; set; } = true;

        public bool IsOnALL { get; set; } = true;


        /// <summary>
        /// 创建数据
        /// </summary>
        public override void CreateData()
        {
            DelayList = GetDelayList();
            OnOffAllCommand = new DelegateCommand(ON_OFFALLClick);
            ResetAllCommand = new DelegateCommand(ResetALLClick);
            DelayBypassCommand = new DelegateCommand<ProDelay>(DelayBypass_Click);
            DelayCommand = new DelegateCommand<ProDelay>(SendDelay);

            ResetCommand = new DelegateCommand<ProDelay>(Reset_Click);
            IsBtnAllSetting();
        }

        /// <summary>
        /// The delays of the panel's channel type, one row per channel.
        /// </summary>
        private ObservableCollection<DelayItemModel> GetDelayList()
        {
            var list = new ObservableCollection<DelayItemModel>();
            foreach (var item in CurMess?.Get_Delay_For_Type(ChannelType) ?? new Dictionary<string, ProDelay>())
                list.Add(new DelayItemModel { Channal = item.Key, ProDelayValue = item.Value });
            return list;
        }

        /// <summary>
        /// A row's delay block (its time, unit and bypass) goes to the device.
        /// </summary>
        private void SendDelay(ProDelay value)
        {
            if (value == null) return;
            DevOperateRelevantMethod.Instance?.SendDelay(CurDevRel, value);
            IsBtnAllSetting();
        }

        /// <summary>
        /// 全部类型ON/OFF
        /// </summary>
        private void ON_OFFALLClick()
        {
            // IsOnALL is true while any row is not On (see IsBtnAllSetting), so the button turns
            // every channel On until all are On, then turns them Off. Each row's block is sent.
            byte bypass = IsOnALL ? (byte)0 : (byte)1;
            foreach (DelayItemModel item in DelayList)
            {
                item.ProDelayValue.Delay.Bypass = bypass;
                SendDelay(item.ProDelayValue);
            }
            IsBtnAllSetting();
        }

        /// <summary>
        /// 全部类型Reset
        /// </summary>
        private void ResetALLClick()
        {
            foreach (DelayItemModel item in DelayList)
                ResetDelay(item.ProDelayValue);
        }

        /// <summary>
        /// bypass按钮点击
        /// </summary>
        private void DelayBypass_Click(ProDelay value)
        {
            if (value == null) return;
            // Bypass 1 means delay Off; the block goes to the device.
            value.Delay.Bypass = value.Delay.Bypass == 0 ? (byte)1 : (byte)0;
            SendDelay(value);
        }

        /// <summary>
        /// 重置按钮,点击
        /// </summary>
        /// <param name="value"></param>
        private void Reset_Click(ProDelay value)
        {
            if (value != null) ResetDelay(value);
        }

        private void ResetDelay(ProDelay model)
        {
            // The row is set to delay Off with value 0 and goes to the device.
            model.Delay.Bypass = 1;
            model.Delay.Time = 0;
            SendDelay(model);
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void IsBtnAllSetting()
        {
            // Any row not On means the next all-click turns everything On; with a null or empty
            // list this is false, so the next click turns all Off.
            IsOnALL = DelayList != null && DelayList.Any(p => p.ProDelayValue.Delay.Bypass != 0);
        }

    }
}
