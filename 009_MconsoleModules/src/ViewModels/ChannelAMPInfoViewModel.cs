/*
 * Drives the gain dialog for the current device channel. On opening it builds one row per distinct
 * gain type found in MainData.devMess.ChanGainInfo, sends the channel's block-number write to the
 * device, then asks each row to read its values one second apart. Rows, visibility flags and the
 * scroll title are bound to the view. Commands from the view update every row at once, push an
 * impedance parameter to all rows, or route import, export, add and clear requests through one
 * string dispatcher. Device state lives in the shared static MainData, and Load must run before
 * the update, function and remove commands exist.
 */
using DevOperat;
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Modules.Models.AMP;
using Mconsole.Modules.Models.Common;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public class ChannelAMPInfoViewModel : WinViewModelBase
    {
        /// <summary>
        /// Only PowerUpdateCommand is built here; UpdateCommand, FunctionCommand and RemoveCommand
        /// are built in Load, so they stay null until the dialog has opened and Load has got past
        /// its null check.
        /// </summary>
        public ChannelAMPInfoViewModel(ICustomerVerify verify)
        {
            
            _PowerUpdateCommand = new DelegateCommand<ChanImpedanceParam>(ExecutePowerUpdateCommand);
            _verify = verify;
        }

        #region property

        /// <summary>
        /// Holds one row per gain type; Load and Clear_Action replace the whole collection, so
        /// bindings follow the property rather than one collection instance.
        /// </summary>
        private ObservableCollection<ChannelAMPInfoItem> _AMPInfos;
        public ObservableCollection<ChannelAMPInfoItem> AMPInfos
        {
            get { return _AMPInfos; }
            set { SetProperty(ref _AMPInfos, value); }
        }

        private DelegateCommand<ChannelAMPInfoItem> _UpdateCommand;
        public DelegateCommand<ChannelAMPInfoItem> UpdateCommand
        {
            get { return _UpdateCommand; }

        }

        private DelegateCommand<ChanImpedanceParam> _PowerUpdateCommand;
        public DelegateCommand<ChanImpedanceParam> PowerUpdateCommand
        {
            get { return _PowerUpdateCommand; }

        }

        private DelegateCommand<string> _functionCommand;
        public DelegateCommand<string> FunctionCommand
        {
            get { return _functionCommand; }

        }

        private DelegateCommand<ChannelAMPInfoItem> _removeCommand;
        public DelegateCommand<ChannelAMPInfoItem> RemoveCommand
        {
            get { return _removeCommand; }

        }

        /// <summary>
        /// ExecuteUpdateCommand sets this together with SensitivityVisible from the updated type:
        /// OUTPUT hides this and shows sensitivity, EQUALIZER and DEBUG do the reverse, and GENERAL
        /// and INSIDEGAIN show both.
        /// </summary>
        private bool _AMPVisible = true;

        public bool AMPVisible
        {
            get { return _AMPVisible; }
            set { SetProperty(ref _AMPVisible, value); }
        }

        private bool _sensitivityVisible = true;
        public bool SensitivityVisible
        {
            get { return _sensitivityVisible; }
            set { SetProperty(ref _sensitivityVisible, value); }
        }

        /// <summary>
        /// Title of the sensitivity area, set on opening: empty for an EXTENDER device, otherwise
        /// the dBu caption.
        /// </summary>
        private string _scrollName;
        public string ScrollName
        {
            get { return _scrollName; }
            set { SetProperty(ref _scrollName, value); }
        }
        private readonly ICustomerVerify _verify;
        #endregion



        ///更新单元数据
        private void ExecuteUpdateCommand(ChannelAMPInfoItem data)
        {
            ///不再只更新当前数据
            foreach (var item in AMPInfos)
            {
                // Every row takes the edited row's type, and which fields are copied depends on
                // that type. GENERAL also copies the numeric gain for slot 1. OUTPUT copies only
                // slot 2 to the rows and sends its gain, range and limits to SensitivityDevice[4].
                // A type not in this chain, such as LINEBOARD, only changes the type.
                item.type = data.type;
                if (data.type == ChannelAMPInfoType.GENERAL)
                {
                    item.UpdateValueString(1, data.gain1_str);
                    item.UpdateGain(1, data.gain);
                    item.UpdateValueString(2, data.gain2_str);
                    item.UpdateState(2, data.state2);
                    item.UpdateValueString(3, data.gain3_str);
                    item.UpdateState(3, data.state3);
                    item.UpdateValueString(4, data.gain4_str);
                    item.UpdateState(4, data.state4);
                    SensitivityVisible = true;
                    AMPVisible = true;
                }
                else if (data.type == ChannelAMPInfoType.EQUALIZER)
                {
                    item.UpdateValueString(1, data.gain1_str);
                    item.UpdateValueString(2, data.gain2_str);
                    item.UpdateValueString(3, data.gain3_str);
                    item.UpdateValueString(4, data.gain4_str);
                    SensitivityVisible = false;
                    AMPVisible = true;
                }
                else if (data.type == ChannelAMPInfoType.DEBUG)
                {
                    item.UpdateValueString(2, data.gain2_str);
                    item.UpdateState(2, data.state2);
                    SensitivityVisible = false;
                    AMPVisible = true;
                }
                else if (data.type == ChannelAMPInfoType.OUTPUT)
                {
                    item.UpdateValueString(2, data.gain2_str);
                    ///将性能指标移动到通道信息列表，界面进行相对整理
                    MainData.devMess.SensitivityDevice[4].gain = data.gain;
                    MainData.devMess.SensitivityDevice[4].gainRange = data.gainRange;
                    MainData.devMess.SensitivityDevice[4].max = data.max;//总增益4路衰减输出最大值
                    MainData.devMess.SensitivityDevice[4].min = data.min;//总增益4路衰减输出最小值
                    SensitivityVisible = true;
                    AMPVisible = false;
                }
                else if (data.type == ChannelAMPInfoType.INSIDEGAIN)
                {
                    item.UpdateValueString(2, data.gain2_str);
                    item.UpdateState(2, data.state2);
                    item.UpdateValueString(3, data.gain3_str);
                    item.UpdateState(3, data.state3);
                    item.UpdateValueString(4, data.gain4_str);
                    item.UpdateState(4, data.state4);
                    SensitivityVisible = true;
                    AMPVisible = true;
                }
            }
            // These lookups touch only the first row, so AMPInfos must hold at least one item.
            // Each lookup scans a value table, takes the first matching entry and stops, and
            // leaves the target unchanged if nothing matches. For example, if Gain3 equals the
            // Gain of some entry in Gain3Values, Gain3Value becomes that entry's Value.
            foreach (var item in AMPInfos[0].Gain1Values)
            {
                if (item.Gain == AMPInfos[0].Gain2)
                {
                    AMPInfos[0].Gain2Value = item.Value;
                    break;
                }
            }
            foreach (var item in AMPInfos[0].Gain2Values)
            {
                if (item.Value == AMPInfos[0].DebugGainContent)
                {
                    AMPInfos[0].DebugGain = item.Gain;
                    break;
                }
            }
            foreach (var item in AMPInfos[0].Gain3Values)
            {
                if (item.Gain == AMPInfos[0].Gain3)
                {
                    AMPInfos[0].Gain3Value = item.Value;
                    break;
                }
            }
            foreach (var item in AMPInfos[0].Gain4Values)
            {
                if (item.Gain == AMPInfos[0].Gain4)
                {
                    AMPInfos[0].Gain4Value = item.Value;
                    break;
                }
            }
            //Init:将当前模块的设备增益执行到界面值
            ChanAMPInfoUpdate(MainData.curDevRel, MainData.devMess.ChanGainInfo[1], Operation.Read);
            // Applies SensitivityDevice[4]'s impedance parameter to every row, after the read of
            // ChanGainInfo[1] above, which needs that list to hold at least two entries.
            ExecutePowerUpdateCommand(MainData.devMess.SensitivityDevice[4].Param);
            // This final pass re-initialises every row's gain value. Only GENERAL also triggers a
            // read per row, and LINEBOARD first rebinds each row's esperon to the current
            // device's.
            if (data.type == ChannelAMPInfoType.GENERAL)
            {
                foreach (var item in AMPInfos)
                {
                    item.InitGainValue();
                    item.ReadAction();
                }
            }
            else if (data.type == ChannelAMPInfoType.LINEBOARD) {
                foreach (var item in AMPInfos)
                {
                    item.esperon  = MainData.curDevRel.Esperon;
                    item.InitGainValue();
                }
            }
            else
            {
                foreach (var item in AMPInfos)
                {
                    item.InitGainValue();
                }
            }
        }
        /// <summary>
        /// 芯片映射配置
        /// </summary>
        private void ExecutePowerUpdateCommand(ChanImpedanceParam data)
        {
            // Hands the same parameter object to each row; each row's UpdateData decides what to
            // do with it.
            foreach (var item in AMPInfos)
            {
                item.UpdateData(data);
            }
        }
        #region 方法



        /// <summary>
        /// This method is async void, so the caller does not wait. Rows are read one after another
        /// with a one-second pause before each read, so N rows take about N seconds. The visibility
        /// and title are set only after the last read, and MainData.LongTask is cleared at the end.
        /// </summary>
        public override async void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);
            parameters.Add("Name", "增益");
            Load(MainData.devMess);
            foreach (var item in AMPInfos)
            {
                item.InitGainValue();
                await Task.Delay(1000);
                item.ReadAction();
            }
            if (MainData.curDevRel.Type == DevOperate.DevType.EXTENDER)
            {
                SensitivityVisible = false;
                ScrollName = "";
            }
            else
            {
                SensitivityVisible = true;
                ScrollName = "敏感度值(dBu/0.775Vrms/1KHz)";
            }
            MainData.LongTask = false;


        }
        /// <summary>
        /// Creates rows in order of each type's first appearance; for example, types GENERAL,
        /// GENERAL, DEBUG give two rows numbered 1 and 2. If the selected channel's
        /// SensitivityDevice entry is null, it returns with an empty list and creates no commands
        /// and makes no device calls.
        /// </summary>
        private void Load(DevMess devMess)
        {
            AMPInfos = new ObservableCollection<ChannelAMPInfoItem>();
            List<ChannelAMPInfoType> chanGTypes = new List<ChannelAMPInfoType>();
            SensitivityDevice item = MainData.devMess.SensitivityDevice[MainData.devMess.ChanSelectIndex];
            if (item == null) return;
            foreach (var chanGain in MainData.devMess.ChanGainInfo)
            {

                if (!chanGTypes.Contains(chanGain.Type))
                {
                    chanGTypes.Add(chanGain.Type);
                    ChannelAMPInfoItem amItem = new ChannelAMPInfoItem();
                    amItem.esperon = MainData.curDevRel.Esperon;
                    amItem.No = AMPInfos.Count + 1;
                    amItem.type = chanGain.Type;
                    amItem.FunctionAction = Function_Action;
                    AMPInfos.Add(amItem);
                }
            }

            this._UpdateCommand = new DelegateCommand<ChannelAMPInfoItem>(this.ExecuteUpdateCommand);

            // Writes and reads the block for the selected channel's type through
            // ChanAMPInfoUpdate.
            ChanAMPInfoUpdate(MainData.curDevRel, MainData.devMess.ChanGainInfo[MainData.devMess.ChanSelectIndex], Operation.Read);
            this._functionCommand = new DelegateCommand<string>(this.Function_Action);
            this._removeCommand = new DelegateCommand<ChannelAMPInfoItem>(this.ExecuteRemoveCommand);
        }
        #endregion

        #region 事件

        private void Function_Action(string obj)
        {
            switch (obj)
            {
                case "导入":
                    Import_Action();
                    break;
                case "导出":
                    Export_Action();
                    break;
                case "添加":
                    Add_Action();
                    break;
                case "清空":
                    Clear_Action();
                    break;
            }
        }

        private void Import_Action()
        {
            // SNType 3 or 4 blocks both import and export with an error box; any other value lets
            // them run.
            if (MainData.devMess.SNType == 3 || MainData.devMess.SNType == 4)
            {
                MsgBox.ShowError("当前设备已开启自定义芯片，请修改几字换芯！！！");
                return;
            }
            ImportJson.LoadGainJson(AMPInfos);
        }

        private void Export_Action()
        {
            if (MainData.devMess.SNType == 3 || MainData.devMess.SNType == 4)
            {
                MsgBox.ShowError("当前设备已开启自定义芯片，请修改几字换芯！！！");
                return;
            }
            // A watcher clears MainData.LongTask, then polls it every 100 ms for up to 50 tries
            // (about 5 s). Success is reported only if other code sets the flag to true within
            // that time.
            Task.Run(async () =>
            {

                MainData.LongTask = false;
                for (int i = 0; i < 50; i++)
                {
                    await Task.Delay(100);
                    if (MainData.LongTask)
                    {
                        MsgBox.Show("导出该量程芯片数据成功");
                        return;
                    }
                }
                MsgBox.Show("导出该量程芯片数据失败");

            });
            ImportJson.SaveGainJson(AMPInfos);
        }

        private void Add_Action()
        {
            // Allows at most ten rows. A new row gets none of the esperon, type or FunctionAction
            // that Load sets, and ResetNo renumbers all rows from 1.
            if (AMPInfos.Count >= 10)
            {
                MsgBox.ShowError("已达最大值，无法继续添加");
                return;
            }
            AMPInfos.Add(new ChannelAMPInfoItem());
            ResetNo();
        }

        private void Clear_Action()
        {
            AMPInfos.Clear();
            // Empties the list and then replaces it with a new empty collection, so the view is
            // notified through the property.
            AMPInfos = new ObservableCollection<ChannelAMPInfoItem>();

        }

        private void ExecuteRemoveCommand(ChannelAMPInfoItem item)
        {
            // Refuses removal while the list has fewer than two rows. An item not in the list
            // leaves it unchanged, and the rows are renumbered either way.
            if (AMPInfos.Count < 2)
            {
                MsgBox.ShowError("至少得有两个");
                return;
            }

            if (AMPInfos.Contains(item))
                AMPInfos.Remove(item);
            ResetNo();
        }

        #endregion


        /// <summary>
        /// Takes the digit after CH in the current device's name and makes it 0-based, so CH3 gives
        /// 2. Only one digit is captured, so CH12 gives 0, and a name without the pattern also
        /// gives 0.
        /// </summary>
        private byte GetChannelInedex()
        {
            var pattern = @"CH(\d)";
            var match = Regex.Match(AppHelper.Helpers.DevUtils.GetName(MainData.curDevRel.devIndex), pattern);
            byte chIndex = 0;
            if (match.Success)
            {
                chIndex = (byte)(int.Parse(match.Groups[1].Value) - 1);
            }
            return chIndex;
        }
        private void ResetNo()
        {
            for (int i = 0; i < AMPInfos.Count; i++)
            {
                AMPInfos[i].No = i + 1;
            }
        }

        /// <summary>
        /// Always returns null. count is the number of ChanGainInfo entries that share item's type,
        /// and min is the lowest PieceNO among them. Both are sent with the type and channel index
        /// in WriteNOData, to Esperon when the device has one, else to ModuleParam.
        /// </summary>
        private object ChanAMPInfoUpdate(DevRelatedInfo devRelated, ChanAMPInfo item, Operation operation)
        {
            var tempChans = MainData.devMess.ChanGainInfo.Where(c => c.Type == item.Type);
            byte count = (byte)tempChans.Count();
            byte min = tempChans.Min(p => p.PieceNO);
            UpdateModulePanelEventHandler d;
            d = s =>
            {
                if (s.Esperon != null)
                {
                    s.Esperon.CMDPack.WriteNOData((byte)item.Type, max: count, min: min, chIndex: GetChannelInedex());
                }
                else
                {
                    s.ModuleParam.CMDPack.WriteNOData((byte)item.Type, max: count, min: min, chIndex: GetChannelInedex());
                }
            };
            // A row takes part when its type bits are a subset of item.Type. With example values,
            // row type 0x01 and item type 0x03 give 0x01 & 0x03 = 0x01, a match, while row type
            // 0x04 gives 0. These row actions run before any device call below.
            foreach (var amInfo in AMPInfos)
            {
                if (((byte)amInfo.type & (byte)item.Type) == (byte)amInfo.type)
                {
                    amInfo.WriteActionChanAMPInfo(operation);
                }
            }
            // For INSIDEGAIN the write is replaced by a read of register 0x02. Since the lambda
            // calls d, which now refers to itself, it reads again for as long as the device
            // answers 0xCCCC.
            if (item.Type == ChannelAMPInfoType.INSIDEGAIN)
            {
                d = s =>
                {
                    ushort tempValue = s.Esperon != null ? s.Esperon.CMDPack.ReadNOPack((byte)item.Type, 0x02) : s.ModuleParam.CMDPack.ReadNOPack((byte)item.Type, 0x02);
                    if (tempValue == 0xCCCC)
                        d(MainData.curDevRel);
                };
            }
            d(MainData.curDevRel);
            //由于底板和最后一块板子（传入底板时）可以共享寄存器内存，所以需要读取一次
            if (MainData.curDevRel.moduleIndex == 1 && MainData.curDevRel.devIndex == 4)
                d(MainData.curDevRel);
            return null;
        }
    }
}
