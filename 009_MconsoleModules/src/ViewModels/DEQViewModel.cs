using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Models;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FunctionModule;
using Microsoft.Win32;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the dynamic EQ panel: band parameter editing, mode changes, resets and
    /// response-curve display for the selected chart.
    /// </summary>
    public class DEQViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// 列表Model总集合
        /// </summary>
        public ObservableCollection<DEQModel> DEQList { get; set; }

        /// <summary>
        /// 选中的View
        /// </summary>
        public DEQModel SelectModel { get; set; }


        /// <summary>
        /// 数据集合
        /// </summary>
        public Dictionary<string, ProDeq[]> DeqList { get; set; }

        /// <summary>
        /// 线条
        /// </summary>
        public ObservableCollection<EQChartModel> LineList { get; set; }

        /// <summary>
        /// 绘制点数
        /// </summary>
        public uint ChartPointNum { get; set; }

        /// <summary>
        /// 选中图表
        /// </summary>
        public string SelectButton { get; set; } = "Eq2";
        /// <summary>
        /// 选中线条
        /// </summary>
        public EQChartModel SelectLine { get; set; }

        /// <summary>
        /// 选中控件改变事件
        /// </summary>
        public DelegateCommand SelectValueChangedCommand { get; private set; }

        /// <summary>
        /// Mode改变事件
        /// </summary>
        public DelegateCommand<object> ModeChangeCommand { get; private set; }

        /// <summary>
        /// 数值改变事件
        /// </summary>
        public DelegateCommand<object> ValueChangeCommand { get; private set; }

        /// <summary>
        /// 编辑DEQ数组下标
        /// </summary>
        public int SelectDeqIndex { get; set; }

        /// <summary>
        /// 编辑DEQ数组key
        /// </summary>
        public int? ChangeKey { get; set; }

        /// <summary>
        /// 选中DEQ对象
        /// </summary>
        public Deq SelectDeq { get; set; }

        /// <summary>
        /// 是不是最大值
        /// </summary>
        public bool IsMax { get; set; }

        public double MinFc { get; set; }
        public double MaxFc { get; set; }
        public double FcStep { get; set; }

        public double MinMaxGain { get; set; }

        public double MaxMaxGain { get; set; }

        public double MaxGainStep { get; set; }

        public double MinQ { get; set; }

        public double MaxQ { get; set; }

        public double QStep { get; set; }

        public double MinThrd { get; set; }

        public double MaxThrd { get; set; }

        public double ThrdStep { get; set; }


        public double MinRatio { get; set; }

        public double MaxRatio { get; set; }

        public double RatioStep { get; set; }

        public double MinRelease { get; set; }

        public double MaxRelease { get; set; }

        public double ReleaseStep { get; set; }

        public double MinAttack { get; set; }

        public double MaxAttack { get; set; }

        public double AttackStep { get; set; }

        /// <summary>
        /// 类型集合
        /// </summary>
        public List<string> TypeList { get; set; }

        /// <summary>
        /// Mode
        /// </summary>
        public ObservableCollection<ComboxItemLangStr> ModeList { get; set; }

        /// <summary>
        /// 创建数据
        /// </summary>
        public override void CreateData()
        {
            DeqList = GetDeqList();
            DEQList = GetDEQList();
            LineList = GetLineList();
            // Band 0 is edited first; SelectDeqIndex starts at 0 to match.
            SelectDeq = devOperate.Speaker_Deq[0];
            GetMinMaxVal();
            // Read before GetLineList is called again so the curves use the current point count.
            ChartPointNum = devOperate.Speaker_ChartPoints.Value;
            ModeList = new ObservableCollection<ComboxItemLangStr>();
            ModeList.Add(new ComboxItemLangStr() { Text = "Island", Value = "Island" });
            ModeList.Add(new ComboxItemLangStr() { Text = "Bass", Value = "Bass" });
            ModeList.Add(new ComboxItemLangStr() { Text = "Parametric", Value = "Parametric" });

            SelectValueChangedCommand = new DelegateCommand(SelectValueChanged_Evennt);
            ModeChangeCommand = new DelegateCommand<object>(ExecuteModeChangeCommand);
            ValueChangeCommand = new DelegateCommand<object>(ValueChange_Event);
            devOperate.Speaker_Deq_ChangedEvent += Deq_ChangedEvent;
            devOperate.Speaker_ChartPoints_ValueChanged += ChartPointChange;
            Speaker_Preset_Lock_Flag_LockFlagChanged(null);
        }

        /// <summary>
        /// Reloads only when the changed band is the one last edited (ChangeKey); while ChangeKey
        /// is null nothing reloads.
        /// </summary>
        private void Deq_ChangedEvent(int xh)
        {
            if (ChangeKey == xh)
            {
                DeqList = GetDeqList();
                // SelectDeqIndex is not checked here, unlike in ValueChange_Event.
                SelectDeq = devOperate.Speaker_Deq[SelectDeqIndex];
            }
        }


        /// <summary>
        /// 滑块延时
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// 滑块延时执行方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            Speaker_Preset_Lock_Flag_LockFlagChanged(null);
        }
        /// <summary>
        /// 面板信号源通道改变事件
        /// </summary>
        /// <param name="channel"></param>
        public void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
            var maxVal = Ways.Values.Max(x => x);
            var allPower = UserConfig.allPower;
            var channelsel = UserConfig.userInfo.SelectChannel;
            // Same permission rule as the delay panel: All, or a channel holding the highest Ways
            // value, enables the sliders; an unknown channel throws.
            if (channelsel == Enum_User_Channel.All || Ways[channelsel] == maxVal)
            {
                allPower = true;
            }
            else allPower = false;

            foreach (DEQModel item in DEQList)
            {
                item.SliderEnable = allPower;
            }
        }

        protected override void DevSelectChannelEvent(string channel)
        {
            // IsMax is true when this channel's Ways value equals the highest, for example values
            // 1, 2, 2 give true for both channels with 2.
            IsMax = Ways.Values.Max() == Ways[channel];
        }


        private void MakeVisableLine(string key)
        {
            // Only the curve whose ID equals key stays visible and gets fresh points; every other
            // curve is hidden.
            foreach (var item in LineList)
            {
                item.IsVisable = false;
                if (item.ID == key)
                {
                    item.IsVisable = true;
                    // Throws if DeqDic has no entry for key.
                    item.PointList = devOperate.DeqDic[key];
                }
            }
        }

        /// <summary>
        /// 编辑框改变事件
        /// </summary>
        /// <param name="sender"></param>
        private void ValueChange_Event(object sender)
        {
            // Guards the indexing below; an index outside 0 to Count-1 ignores the edit.
            if (SelectDeqIndex < 0 || SelectDeqIndex > (devOperate.Speaker_Deq.Count - 1)) return;

            // The log prefix is the caption text before the first '('; with no selected model it
            // is empty.
            var str = SelectModel?.CapText.Split('(');
            var freq_str = string.Empty;
            if (str != null && str.Count() > 0) freq_str = str[0];
            // Remembered so Deq_ChangedEvent only reloads for this band.
            ChangeKey = devOperate.Speaker_Deq[SelectDeqIndex].Value;

            // The old values are logged before the new ones overwrite them on the lines that
            // follow.
            LogManager.WriteEventLog(freq_str + "Frequency", CallParameterDic, devOperate.Speaker_Deq[SelectDeqIndex].Freq.ToString());
            LogManager.WriteEventLog(freq_str + "MaxGain", CallParameterDic, devOperate.Speaker_Deq[SelectDeqIndex].MaxGain.ToString());
            LogManager.WriteEventLog(freq_str + "Q", CallParameterDic, devOperate.Speaker_Deq[SelectDeqIndex].Q.ToString());
            LogManager.WriteEventLog(freq_str + "Thrd", CallParameterDic, devOperate.Speaker_Deq[SelectDeqIndex].Thrd.ToString());
            LogManager.WriteEventLog(freq_str + "Ratio", CallParameterDic, devOperate.Speaker_Deq[SelectDeqIndex].Ratio.ToString());
            LogManager.WriteEventLog(freq_str + "Release", CallParameterDic, devOperate.Speaker_Deq[SelectDeqIndex].Release.ToString());
            LogManager.WriteEventLog(freq_str + "Attack", CallParameterDic, devOperate.Speaker_Deq[SelectDeqIndex].Attack.ToString());
            // All seven fields are copied every time, not only the one that changed.
            devOperate.Speaker_Deq[SelectDeqIndex].Freq = SelectDeq.Freq;
            devOperate.Speaker_Deq[SelectDeqIndex].MaxGain = SelectDeq.MaxGain;
            devOperate.Speaker_Deq[SelectDeqIndex].Q = SelectDeq.Q;
            devOperate.Speaker_Deq[SelectDeqIndex].Thrd = SelectDeq.Thrd;
            devOperate.Speaker_Deq[SelectDeqIndex].Ratio = SelectDeq.Ratio;
            devOperate.Speaker_Deq[SelectDeqIndex].Release = SelectDeq.Release;
            devOperate.Speaker_Deq[SelectDeqIndex].Attack = SelectDeq.Attack;

            MakeVisableLine(SelectButton);
        }

        /// <summary>
        /// 获取参数取值范围
        /// </summary>
        private void GetMinMaxVal()
        {
            // Fixed ranges and steps, for example frequency 20 to 20000 Hz in 1 Hz steps and gain
            // -24 to +24 dB in 0.5 dB steps.
            MinFc = 20;
            MaxFc = 20000;
            FcStep = 1;
            MinMaxGain = -24;
            MaxMaxGain = 24;
            MaxGainStep = 0.5;
            MinQ = 0.1;
            MaxQ = 20;
            QStep = 0.01;
            MinThrd = -60;
            MaxThrd = 0;
            ThrdStep = 0.5;
            MinRatio = 1;
            MaxRatio = 20;
            RatioStep = 0.1;
            MinRelease = 5;
            MaxRelease = 5000;
            ReleaseStep = 1;
            MinAttack = 1;
            MaxAttack = 1000;
            AttackStep = 1;
        }

        /// <summary>
        /// 编辑模型改变事件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        private void ModelChangeEvent(string key, DEQModel data)
        {
            if (data == null || data.Key != key) return;
            SelectChangeEvent(data);
            GetMinMaxVal();
        }

        /// <summary>
        /// 绘图点变化事件
        /// </summary>
        private void ChartPointChange()
        {
            ChartPointNum = devOperate.Speaker_ChartPoints.Value;
            // The old list is emptied, then replaced by a new one with the new point count.
            LineList.Clear();
            LineList = GetLineList();
            MakeVisableLine(SelectButton);
        }

        /// <summary>
        /// 选中控件改变事件处理 
        /// </summary>
        private void SelectValueChanged_Evennt()
        {
            // Throws if SelectLine is null; with no match, model is null and SelectChangeEvent
            // ignores it.
            var model = DEQList.FirstOrDefault(a => a.Key == SelectButton && a.CapText == SelectLine.Text);
            SelectChangeEvent(model);
        }

        /// <summary>
        /// 模型改变事件
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteModeChangeCommand(object obj)
        {
            // A null or non-ProDeqModel argument throws on the next line.
            var model = obj as ProDeqModel;
            var mode = 0;
            // Mode codes sent to the device: Island 0, Bass 1, Parametric 2; any other text sends
            // 0.
            if (model.Mode == "Island") mode = 0;
            if (model.Mode == "Bass") mode = 1;
            if (model.Mode == "Parametric") mode = 2;
            // ChangeKey must already be set by an edit or reset, or Value throws.
            var list = MessageSendHelper.ModelChangeSend(ChangeKey.Value, mode);

            LogManager.WriteEventLog("ModeChange_" + mode, CallParameterDic);
            devOperate.Send_Instruction(list, Enum_Send_Type.Realtime);

            ReadDeqDevState(ChangeKey);
        }

        public override void LanguageSwitching(string Lang)
        {
            // Only Text is translated; Value stays English because ExecuteModeChangeCommand
            // compares against it.
            if (Lang == "CN")
            {
                ModeList.Clear();
                ModeList.Add(new ComboxItemLangStr() { Text = "岛屿", Value = "Island" });
                ModeList.Add(new ComboxItemLangStr() { Text = "低音", Value = "Bass" });
                ModeList.Add(new ComboxItemLangStr() { Text = "参数", Value = "Parametric" });

            }
            else
            {
                ModeList.Clear();
                ModeList.Add(new ComboxItemLangStr() { Text = "Island", Value = "Island" });
                ModeList.Add(new ComboxItemLangStr() { Text = "Bass", Value = "Bass" });
                ModeList.Add(new ComboxItemLangStr() { Text = "Parametric", Value = "Parametric" });

            }
        }



        /// <summary>
        /// 合并图表点击
        /// </summary>
        /// <param name="model"></param>
        private void SelectShowLine_Click(DEQModel model)
        {
            // First-position channels (All, M1, S1, FT1) use IsActive and redraw the curve;
            // second-position ones use IsActive2 without redrawing.
            switch (UserConfig.userInfo.SelectChannel)
            {
                case Enum_User_Channel.All:
                case Enum_User_Channel.M1:
                case Enum_User_Channel.S1:
                case Enum_User_Channel.FT1:
                    foreach (var item in DEQList)
                    {
                        item.IsActive = false;
                    }
                    if (model != null)
                    {
                        model.IsActive = true;
                        MakeVisableLine(model.Key);
                    }
                    break;
                case Enum_User_Channel.M2:
                case Enum_User_Channel.S2:
                case Enum_User_Channel.FT2:
                    foreach (var item in DEQList)
                    {
                        item.IsActive2 = false;
                    }
                    if (model != null)
                    {
                        model.IsActive2 = true;

                    }
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// 切换选中线条改变
        /// </summary>
        /// <param name="data"></param>
        private void SelectChangeEvent(DEQModel data)
        {
            if (data == null) return;
            // The curve is redrawn only when the chart key changes; SelectModel is also updated
            // only then.
            if (data.Key != SelectButton)
            {
                SelectButton = data.Key;
                SelectModel = data;
                MakeVisableLine(SelectButton);
            }
            // Stops at the first active row, so only one previously active row is cleared.
            foreach (var item in DEQList)
            {
                if (item.IsActive)
                {
                    item.IsActive = false;
                    item.TitleColor = "Transparent";
                    break;
                }
            }
            data.IsActive = true;
            data.TitleColor = "#FF064589";
        }

        private void Reset_Chart(ProDeqModel data)
        {

            // Maps the band's Value to its index in the key's array; -1 when absent, which the
            // next check rejects.
            SelectDeqIndex = DeqList[data.Key].ToList().FindIndex(a => a.Value == data.Value);
            if (SelectDeqIndex < 0 || SelectDeqIndex > (devOperate.Speaker_Deq.Count - 1)) return;

            var str = SelectModel?.CapText.Split('(');
            var freq_str = string.Empty;
            if (str != null && str.Count() > 0) freq_str = str[0];
            LogManager.WriteEventLog(freq_str + "Reset", CallParameterDic);
            ChangeKey = devOperate.Speaker_Deq[SelectDeqIndex].Value;
            // The reset is sent, then the band state is read back from the device.
            devOperate.Send_Instruction(MessageSendHelper.DEQReSend(data.Value), Enum_Send_Type.Normal);

            ReadDeqDevState(ChangeKey);
        }

        public override void MaxClick()
        {

        }

        public override void CloseClick()
        {

        }
    }
}
