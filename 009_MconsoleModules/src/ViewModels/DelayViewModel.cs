using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.Views;
using Prism.Commands;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the delay panel: per-channel bypass and reset, plus all-channel on/off and
    /// reset across the three Ways entries chosen by the unit check boxes.
    /// </summary>
    public class DelayViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// 全部On/Off
        /// </summary>
        public DelegateCommand OnOffAllCommand { get; private set; }

        /// <summary>
        /// 全部Reset
        /// </summary>
        public DelegateCommand ResetAllCommand { get; private set; }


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

            DelayUnit = devOperate.ConstModel.Con_Key_DelayValUnit;

            DelayList = GetDelayList();
            OnOffAllCommand = new DelegateCommand(ON_OFFALLClick);
            ResetAllCommand = new DelegateCommand(ResetALLClick);
            DelayBypassCommand = new DelegateCommand<ProDelay>(DelayBypass_Click);

            if (Resetable && RBAC.GetModulePerssionByViewName("Delay").IsRead)
            {
                ResetCommand = new DelegateCommand<ProDelay>(Reset_Click);
            }

            devOperate.Delay_StatusChanged += Delay_StatusChangedEvent;

            Speaker_Preset_Lock_Flag_LockFlagChanged(null);
        }

        private void Delay_StatusChangedEvent(Enum_Bypass_Type obj)
        {
            IsBtnAllSetting();
        }

        /// <summary>
        /// 面板信号源通道改变事件
        /// </summary>
        /// <param name="channel"></param>
        public void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
            // The highest value in Ways is treated as the level that grants editing; a user whose
            // selected channel holds that value gets the same rights as All.
            var maxVal = Ways.Values.Max(x => x);
            var allPower = UserConfig.allPower;
            var channelsel = UserConfig.userInfo.SelectChannel;
            // Throws KeyNotFoundException if the selected channel is neither All nor a key in
            // Ways, so Ways must hold every selectable channel.
            if (channelsel == Enum_User_Channel.All || Ways[channelsel] == maxVal)
            {
                allPower = true;
            }
            else allPower = false;

            // Runs on a timer thread when reached from SliderTiemMethod, so the Resetable writes
            // may then happen off the UI thread.
            foreach (DelayItemModel item in DelayList)
            {
                item.Resetable = allPower;
            }
        }

        public override void Dispose()
        {
            devOperate.Delay_StatusChanged -= Delay_StatusChangedEvent;
            timer?.Dispose();
        }

        private Timer timer;
        private void SliderChangeMethod(string channel)
        {
            // A new 800 ms timer is made on each call without disposing the previous one, so
            // earlier timers may still fire; Dispose only reaches the last one.
            timer = new Timer(800);
            // One-shot: the lock check runs once, 800 ms after the most recent timer was started.
            timer.AutoReset = false;
            timer.Elapsed -= SliderTiemMethod;
            timer.Elapsed += SliderTiemMethod;
            timer.Enabled = true;
        }

        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            Speaker_Preset_Lock_Flag_LockFlagChanged(null);
        }
        /// <summary>
        /// 全部类型ON/OFF
        /// </summary>
        private void ON_OFFALLClick()
        {
            // IsOnALL is true while any row is not On (see IsBtnAllSetting), so the button turns
            // every chosen channel On until all are On, then turns them Off.
            var param = IsOnALL ? Enum_Operate_Param.On : Enum_Operate_Param.Off;
            var paramList = new List<ParamModel>();
            if (Ft_Unit_IsSelect)
            {
                // Ways.Keys[0], [1] and [2] are read by position, so Ways needs at least three
                // keys in the order FT, M, Ms or these lines throw or address the wrong channel.
                paramList.Add(MessageSendHelper.GetDelaySendModel(Ways.Keys[0], param, param, Enum_Delay_Operate_Param.BypassBtn, "ms", 0));
            }
            if (M_Unit_IsSelect)
            {
                paramList.Add(MessageSendHelper.GetDelaySendModel(Ways.Keys[1], param, param, Enum_Delay_Operate_Param.BypassBtn, "ms", 0));
            }
            if (Ms_Unit_IsSelect)
            {
                paramList.Add(MessageSendHelper.GetDelaySendModel(Ways.Keys[2], param, param, Enum_Delay_Operate_Param.BypassBtn, "ms", 0));
            }
            LogManager.WriteEventLog("BypassAP" + IsOnALL, CallParameterDic);
            devOperate.Send_Instruction(paramList, Enum_Send_Type.Normal);
            // Raised by hand so IsBtnAllSetting recomputes IsOnALL straight away from the current
            // rows.
            devOperate.Delay_StatusChanged?.Invoke(Enum_Bypass_Type.ON);
        }

        /// <summary>
        /// 全部类型Reset
        /// </summary>
        private void ResetALLClick()
        {
            LogManager.WriteEventLog("ResetAP", CallParameterDic);
            if (Ft_Unit_IsSelect)
            {
                ResetDelay(Ways.Keys[0], Enum_Channel_Type.FT, MessageSendHelper.ResetModel(Ways.Keys[0], Enum_Channel_Type.FT));
            }
            if (M_Unit_IsSelect)
            {
                ResetDelay(Ways.Keys[1], Enum_Channel_Type.M, MessageSendHelper.ResetModel(Ways.Keys[1], Enum_Channel_Type.M));
            }
            if (Ms_Unit_IsSelect)
            {
                ResetDelay(Ways.Keys[2], Enum_Channel_Type.Ms, MessageSendHelper.ResetModel(Ways.Keys[2], Enum_Channel_Type.Ms));
            }
        }

        /// <summary>
        /// bypass按钮点击
        /// </summary>
        private void DelayBypass_Click(ProDelay value)
        {
            LogManager.WriteEventLog("BypassBtn", CallParameterDic);
            // Cardioid, hypercardioid and figure-eight ways have no delay row, so a click on them
            // is ignored.
            if (value.Way != EnumDelay.Cardioid1 &&
                value.Way != EnumDelay.Cardioid2 &&
                value.Way != EnumDelay.Cardioid3 &&
                value.Way != EnumDelay.Hypercardioid1 &&
                value.Way != EnumDelay.Hypercardioid2 &&
                value.Way != EnumDelay.Hypercardioid3 &&
                value.Way != EnumDelay.Eight1 &&
                value.Way != EnumDelay.Eight2 &&
                value.Way != EnumDelay.Eight3)
            {
                // Rows are matched by CapName to the lower-cased Way up to the first underscore;
                // if no row matches, model is null and the next line throws.
                var model = DelayList.FirstOrDefault(a => a.CapName == value.Way.ToLower().Split('_')[0]) as DelayItemModel;
                // The row shows the opposite of the Bypass value sent: Bypass On means delay Off.
                model.Delay = value.Bypass == Enum_Operate_Param.On ? Enum_Operate_Param.Off : Enum_Operate_Param.On;
                devOperate.Send_Instruction(MessageSendHelper.GetDelaySendModel(value.Way, value.Bypass, value.Bypass, Enum_Delay_Operate_Param.BypassBtn, "ms", 0));
                devOperate.Delay_StatusChanged?.Invoke(Enum_Bypass_Type.BypassBtn);
            }
        }

        /// <summary>
        /// 重置按钮,点击
        /// </summary>
        /// <param name="value"></param>
        private void Reset_Click(ProDelay value)
        {
            LogManager.WriteEventLog("ResetBtn", CallParameterDic);
            ResetDelay(value, Enum_Channel_Type.Speaker, MessageSendHelper.ResetModel(value.Way));
        }

        private void ResetDelay(ProDelay model, Enum_Channel_Type channelType, List<ParamModel> paramList)
        {
            // The reset goes to the device first; the row is then shown as delay Off with value 0,
            // whatever the device answers.
            devOperate.Send_Instruction(paramList, Enum_Send_Type.Normal);
            var dmodel = DelayList.FirstOrDefault(a => a.CapName == model.Way.ToLower().Split('_')[0]) as DelayItemModel;
            dmodel.Delay = Enum_Operate_Param.Off;
            dmodel.DelayValue = 0;
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void IsBtnAllSetting()
        {
            var ch = UserConfig.userInfo.SelectChannel;
            // Channels other than All and the first three Ways keys do not take part, so the all
            // button stays at its "turn on" state.
            if (ch != Enum_User_Channel.All && (ch != Ways.Keys[0] && ch != Ways.Keys[1] && ch != Ways.Keys[2]))
            {
                IsOnALL = true;
                return;
            }
            // Any row not On means the next all-click turns everything On; with a null or empty
            // list this is false, so the next click turns all Off.
            IsOnALL = DelayList != null && DelayList.Any(p => p.Delay != Enum_Operate_Param.On);
        }

    }
}
