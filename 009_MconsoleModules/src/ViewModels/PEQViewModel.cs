using AppHelper;
using AppHelper.Algorithm;
using DevOperate;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// pep 参数设计
    /// </summary>
    public partial class PEQViewModel : FunctionViewModelBase
    {
        #region 属性

        #region EQ通用属性

        /// <summary>
        /// EQ界面standbtn 按键逻辑处理
        /// </summary>
        private DelegateCommand<Peq> eqBtnClick;
        public DelegateCommand<Peq> EqBtnClick => eqBtnClick ??= new DelegateCommand<Peq>(ExecuteEqBtnClick);

        /// <summary>
        /// 绘表 线条显示隐藏
        /// </summary>
        private DelegateCommand<PEQModel> sellineShowCommand;
        public DelegateCommand<PEQModel> SelectShowLineCommand => sellineShowCommand ?? (sellineShowCommand = new DelegateCommand<PEQModel>(SelectShowLine_Click));

        /// <summary>
        /// pep界面函数滤波器选择命令
        /// </summary>
        private DelegateCommand<PEQModel> selectCommand;
        public DelegateCommand<PEQModel> SelectCommand => selectCommand ?? (selectCommand = new DelegateCommand<PEQModel>(Select_Click));

        /// <summary>
        /// 滤波器类型改变
        /// </summary>
        private DelegateCommand selectvaluechangedCommand;
        public DelegateCommand SelectValueChangedCommand => selectvaluechangedCommand ?? (selectvaluechangedCommand = new DelegateCommand(SelectValueChanged_Evennt));

        /// <summary>
        /// eq界面的重置按钮
        /// </summary>
        private DelegateCommand resetCommand;
        public DelegateCommand ResetCommand => resetCommand ?? (resetCommand = new DelegateCommand(ExecuteResetCommand));

        /// <summary>
        /// 7EQ 组 Bypass 命令
        /// </summary>
        private DelegateCommand bypassclickcommand;
        public DelegateCommand AllByPassClickCommand => bypassclickcommand ?? (bypassclickcommand = new DelegateCommand(AllByPassClick));

        /// <summary>
        /// 单个 EQ的 Bypass 命令
        /// </summary>
        private DelegateCommand<string> by_clickCommand;
        public DelegateCommand<string> ItemPeqBypassCommand => by_clickCommand ?? (by_clickCommand = new DelegateCommand<string>(ItemByPassClick));


        /// <summary>
        /// 预设按钮命令
        /// </summary>
        private DelegateCommand eqpresetCommand;
        public DelegateCommand EqPresetCommand => eqpresetCommand ?? (eqpresetCommand = new DelegateCommand(ExecuteEqPresetCommand));


        /// <summary>
        /// 复制按钮命令
        /// </summary>
        private DelegateCommand eqcopyCommand;
        public DelegateCommand EqCopyCommand => eqcopyCommand ?? (eqcopyCommand = new DelegateCommand(ExecuteEqCopyCommand));

        /// <summary>
        /// 粘贴按钮命令
        /// </summary>
        private DelegateCommand eqpasteCommand;
        public DelegateCommand EqPasteCommand => eqpasteCommand ?? (eqpasteCommand = new DelegateCommand(ExecuteEqPasteCommand));

        /// <summary>
        /// 输入框失去焦点命令
        /// </summary>
        private DelegateCommand<object> eqLostFousCommand;
        public DelegateCommand<object> EqLostFousCommand => eqLostFousCommand ?? (eqLostFousCommand = new DelegateCommand<object>(ExecuteEqLostFousCommand));


        /// <summary>
        /// 初始化数据
        /// </summary>
        public override void CreateData()
        {
            #region 事件绑定
            GetPeqList();
            SelectPeq.SelectIndex = 0;
            eqStatusEvent?.Subscribe(UpdataEqAndHpfSHowByStepEvent);
            peqLockFlagChangeEvent?.Subscribe(Speaker_Preset_Lock_Flag_LockFlagChanged);
            peqFilterStatusEvent?.Subscribe(GeneralFilterStatusUpdata);
            #endregion

            #region 属性绑定
            
            // Assumes PEQList holds at least DecCount items. Bands at or beyond PEQ_DEC_COUNT are
            // created but collapsed.
            for (int i = 0; i < DecCount; i++)
            {
                PEQList[i].ModelChangeEvent = ModelChangeEvent;
                PEQList[i].SelectedItem = PeqList["lbl_peq_big_" + Devs.PEQ_DEC_Step];
                // Only the first band starts out selected.
                PEQList[i].IsSelect = i == 0;
                PEQList[i].Visibility = i < Devs.PEQ_DEC_COUNT ? Visibility.Visible : Visibility.Collapsed;
            }

            #endregion

            // Runs in the background so CreateData returns at once. The 100 ms delay gives the
            // page time to bind before the lines and defaults are reset on the UI thread.
            Task.Run(() =>
            {
                Task.Delay(100).Wait();
                App.Current.Dispatcher.Invoke(() =>
                {
                    MakeVisableLine("Line_All");
                    ResetEq();
                });
                // Polls every 100 ms until Page.BaseValues is loaded, then runs the step-button
                // logic once. The loop never ends if BaseValues stays null.
                while (true)
                {
                    if (Page.BaseValues != null)
                    {
                        ExecuteEqBtnClick(SelectPeq);
                        Task.Delay(1000).Wait();
                        break;
                    }
                    Task.Delay(100).Wait();
                }
            });
        }


        #region 事件

        /// <summary>
        /// peqchannel存储字段
        /// </summary>
        private string[] Cfchannel;

        /// <summary>
        /// EQ界面的重置逻辑处理
        /// </summary>
        private void ExecuteResetCommand()
        {
            var dia = new BaseDialogConfirm();
            var dialogService = ContainerLocator.Current.Resolve<IDialogService>();
            dia.Init("Confirm Reset", "Are you sure want to reset parameter to default value?");
            dialogService.ShowDialog("BaseDialogConfirm", dia, new Action<IDialogResult>(_ =>
            {
                if (dia.ReturnResult == "OK")
                {
                    Task.Run(() =>
                    {
                        Page.LoadDefaultAll();
                        ResetEq();
                        GeneralDevRelated.GeneralBaseAsync(Once.LoadDefaultAll);
                    });
                }
            }));
        }

        /// <summary>
        /// 接收通道选择改变的消息
        /// </summary>
        /// <param name="channel">通道</param>
        protected override void DevSelectChannelEvent(string channel)
        {
            base.DevSelectChannelEvent(channel);
            // Every case falls through to the default, so the group name is always EQ_GROUP
            // whatever the channel.
            switch (SelectPeq.Channel)
            {
                case "LF":
                case "RF":
                case "LS":
                case "RS":
                case "LR":
                case "RR":
                case "CT":
                default:
                    EQBtnGroupName = "EQ_GROUP";
                    break;
            }
            GetPeqList();
            // One-shot 500 ms timer: AutoReset false means Elapsed fires once and the handler
            // disposes the timer itself. Requests that pile up in Once.eqorhp during that window
            // go out as one query.
            System.Timers.Timer timer = new System.Timers.Timer(500);
            timer.AutoReset = false;
            timer.Elapsed += (object sender, ElapsedEventArgs e) =>
            {
                // Nothing queued means there is nothing to query, so the timer is left to fire
                // again only on the next channel change.
                if (Once.eqorhp.Count <= 0) return;
                // The queued values are joined into one comma-separated list and the queue is
                // cleared before sending, so entries added after this point wait for the next run.
                var channel1 = string.Join(",", Once.eqorhp.Select(x => x.Value));
                Once.eqorhp.Clear();
                var _devRelated = GetDevParam(channel);
                var devinfo = new DevRelatedInfo(UserControlIndex);
                devinfo.InitParameter();
                devinfo.RuleID = _devRelated.RuleID;
                devinfo.PDid = _devRelated.PDid;
                devinfo.Channels = channel;
                devinfo.DevType = Enum_DevType.SP;
                devinfo.Route(Enum_API.SP_AA_PEQ);
                QueryDevs(queryParamsQueue, new KeyValuePair<Action, DevRelatedInfo>(() =>
                {
                    Page.GetEqCofing(channel1);
                }, devinfo));
                ExecuteQueryParamsQueue(queryParamsQueue);
                timer.Stop();
                timer.Dispose();
            };
            timer.Start();
        }
        /// <summary>
        /// eqt图表选择命令
        /// </summary>
        /// <param name="model">选中的图表项</param>
        private void Select_Click(PEQModel model)
        {
            // Picking the band that is already current does nothing, so the chart selection state
            // is not reset.
            if(Devs.PEQIndex == int.Parse(model.Name))
            {
                return;
            }
            var tmp = PEQList[Devs.PEQIndex];
            Devs.PEQIndex = int.Parse(model.Name);
            tmp.IsSelect = false;
            PEQList[Devs.PEQIndex].IsSelect = true;
            // Band 0 stays selected alongside the newly chosen band.
            PEQList[0].IsSelect = true;
            MakeVisableLine("Line_All");
        }
        /// <summary>
        /// 图形显示隐藏
        /// </summary>
        /// <param name="model">图表项</param>
        private void SelectShowLine_Click(PEQModel model)
        {
            model.InSelectShowLine = !model.InSelectShowLine;
            // Toggling band 0 reapplies visibility to every band from its own flags; toggling any
            // other band affects only that band.
            if (model == PEQList[0])
                PEQList.ForEach(x =>
                {
                    x.LineVisibility = x.VisibilityLine && x.InSelectShowLine ? Visibility.Visible : Visibility.Collapsed;
                });
            MakeVisableLine(model);
        }


        /// <summary>
        /// pep界面的7个滤波器的bypass开关命令
        /// </summary>
        private void AllByPassClick() 
        {
            //所有预设参数锁定的时候是不能执行Bypass按键的
            if(islocked)
            {
                ToastShow($"{Lang.Toast_Current_PATCH_write_protected}");
                return;
            }
            // Filter state is read before the closed-filter checks, and the same reads decide
            // whether to bypass or restore the bands below.
            var IsByPassOpen = OpenFilter(Enum_Filter_Type.PEQ);
            var IsHpfOpen = OpenFilter(Enum_Filter_Type.HLPF);
            if (!CheckFilter(Enum_Filter_Type.PEQ) && !CheckFilter(Enum_Filter_Type.HLPF))
            {
                ToastShow($"HLPF & PEQ {Lang.Filter_is_already_closed}");
                return;
            }
            if (!CheckFilter(Enum_Filter_Type.PEQ))
            {
                ToastShow($"PEQ {Lang.Filter_is_already_closed}");
                return;
            }
            if (!CheckFilter(Enum_Filter_Type.HLPF))
            {
                ToastShow($"HLPF {Lang.Filter_is_already_closed}");
                return;
            }
            // Index 2 of IsAllBypassStatus and the eq-on icon path together stand for the current
            // on/off state shown in the UI. The checkboxes are cleared only when that state
            // differs from the device.
            bool isflagall = (IsAllBypassStatus[2] == "1"); 
            bool isflag = (BypassAllStatus == "pack://application:,,,/Mconsole.Commom;component/Images/eq-on.png");
            if (isflagall != IsByPassOpen)
                if (!IsByPassOpen)
                    foreach (var item in EqAllBypasslist) 
                        item.Value.IsChecked = false;
            if(isflag != IsHpfOpen)
                if (!IsByPassOpen)
                    HpfList["lbl_hp_status"].IsChecked = false;
            if(IsByPassOpen)
            {
                
                BypassSelectMethod();               
            }
            else
            {
                // Builds the PEQ mask by OR-ing every Enum_PEQ value except PEQZ. This runs on
                // another task, so it may not be finished when Eq_SetValue sends on the next line.
                Task.Run(() =>
                {
                    Ex![(int)Enum_Filter_Type.PEQ] = 0;
                    var tmp = Enum.GetValues(typeof(Enum_PEQ));
                    foreach(var item in tmp)
                    {
                        if (item.ToString() == "PEQZ")
                            continue;
                        Ex![(int)Enum_Filter_Type.PEQ] |= (byte)(int)item;
                    }                    
                });
                Eq_SetValue(key: EqAllBypasslist["lbl_eq_all"]);
            }
        }

        /// <summary>
        /// 单个的bypass开\关选择
        /// </summary>
        /// <param name="eqType">EQ类型</param>
        private void ItemByPassClick(string eqType)
        {            
            //所有预设参数锁定的时候是不能执行Bypass按键的
            if (islocked)
            {
                ToastShow($"{Lang.Toast_Current_PATCH_write_protected}");
                return;
            }
            string EQname = "Speaker_Equalizer_" + eqType;
            if(EqAllBypasslist[EQname] == EqAllBypasslist["lbl_eq_all"])
            {
                if (!CheckFilter(Enum_Filter_Type.PEQ) && !CheckFilter(Enum_Filter_Type.HLPF))
                {
                    ToastShow($"HLPF & PEQ {Lang.Filter_is_already_closed}");
                    return;
                }
                if (!CheckFilter(Enum_Filter_Type.PEQ))
                {
                    ToastShow($"PEQ {Lang.Filter_is_already_closed}");
                    return;
                }
                if (!CheckFilter(Enum_Filter_Type.HLPF))
                {
                    ToastShow($"HLPF {Lang.Filter_is_already_closed}");
                    return;
                }
            }
            
            bool IsByPassOpen = OpenFilter(Enum_Filter_Type.PEQ);
            bool IsHpfOpen = OpenFilter(Enum_Filter_Type.HLPF);
            PropertyPath path = new PropertyPath("");
            // A single band's bypass is written only when its state disagrees with the global PEQ
            // state. The network filter table then overrides the value, indexed by the band digit:
            // band 1 maps to offset PEQ + 0.
            if (CheckBypass(EqAllBypasslist[EQname]).isByPass == (IsByPassOpen == false))
            {
                CheckBypass(EqAllBypasslist[EQname]).eq.Value = !IsByPassOpen;
            if (CheckBypass(EqAllBypasslist[EQname]).isByPass != Page.Ex.Network.Network_SR_Filter[((byte)Enum_Filter_Type.PEQ) + eqType.Last() - '1'])
            {
                CheckBypass(EqAllBypasslist[EQname]).eq.Value = Page.Ex.Network.Network_SR_Filter[((byte)Enum_Filter_Type.PEQ) + eqType.Last() - '1'];
            }
            Eq_SetValue(key: CheckBypass(EqAllBypasslist[EQname]).eq);
            
            }
            // The last character of eqType is parsed as the index into the status arrays, so band
            // names must end in a single digit.
            if (IsAllBypassStatus[int.Parse(eqType.Substring(eqType.Length - 1))] == "0" != (BypassAllStatus == "pack://application:,,,/Mconsole.Commom;component/Images/eq-on.png"))
            {
                if (IsAllBypassStatus[int.Parse(eqType.Substring(eqType.Length - 1))] == "0")
                {
                    EqAllBypasslist["lbl_eq_all"].EQ_Name = "0";
                    path.SetValueByPath(EqAllBypasslist["lbl_eq_all"], EqAllBypasslist["lbl_eq_all"].EQ_Name);

                }
                else
                {
                    EqAllBypasslist["lbl_eq_all"].EQ_Name = "1";
                    path.SetValueByPath(EqAllBypasslist["lbl_eq_all"], EqAllBypasslist["lbl_eq_all"].EQ_Name);
                }
            }
            // Uses the same condition as the block above but updates the HPF checkbox from
            // IsHpfStatus.
            if (IsAllBypassStatus[int.Parse(eqType.Substring(eqType.Length - 1))] == "0" != (BypassAllStatus == "pack://application:,,,/Mconsole.Commom;component/Images/eq-on.png"))
            {
                if (IsHpfStatus[int.Parse(eqType.Substring(eqType.Length - 1))] == "0")
                {
                    HpfList["lbl_hp_status"].IsChecked = false;

                    path.SetValueByPath(HpfList["lbl_hp_status"].EQ_Name, HpfList["lbl_hp_status"].IsChecked);

                }
                else
                {
                    HpfList["lbl_hp_status"].IsChecked = true;
                    path.SetValueByPath(HpfList["lbl_hp_status"].EQ_Name, HpfList["lbl_hp_status"].IsChecked);
                }
                
            }
            CheckBypass(EqAllBypasslist["lbl_eq_all"]);
            BypassSelectMethod();
        }



        /// <summary>
        /// 一些BypassD逻辑处理
        /// </summary>
        private void BypassSelectMethod()
        {           
            bool IsByPassOpen = OpenFilter(Enum_Filter_Type.PEQ);
            // "1" means PEQ is on. The label is pushed through the property path so the binding
            // refreshes.
            EqAllBypasslist["lbl_eq_all"].EQ_Name = (IsByPassOpen)?"1":"0";
            PropertyPath path = new PropertyPath("");
            path.SetValueByPath(EqAllBypasslist["lbl_eq_all"], EqAllBypasslist["lbl_eq_all"].EQ_Name);
            HpfList["lbl_hp_status"].IsChecked =  OpenFilter(Enum_Filter_Type.HLPF);
            ExecuteByPassClick();
        }


        /// <summary>
        /// bypass命令
        /// </summary>
        private void ExecuteByPassClick()
        {
            bool IsByPassOpen = OpenFilter(Enum_Filter_Type.PEQ);

            //bypass param改变name=EQ_GROUP的组
            Task.Run(async () =>
            {
                // 0 clears every PEQ bypass bit and 0xff sets all of them, following the PEQ open
                // state read on entry.
                Ex[(int)Enum_Filter_Type.PEQ] = IsByPassOpen ? (byte)0 : (byte)0xff;
                
                List<Task> tasks = new();
                tasks.Add(Task.Run(() => { GeneralDevRelated.GeneralBaseAsync(() => Eq_SetValue(key: EqAllBypasslist["lbl_eq_all"])); }));
                await Task.WhenAll(tasks);
                // If the HLPF pop flag is raised, the HPF is forced off both in the UI and in the
                // network filter table before the SR/EQ values are reread.
                if (PopFilter(Enum_Filter_Type.HLPF))
                {
                    HpfList["lbl_hp_status"].IsChecked = false;
                    Page.Ex.Network.Network_SR_Filter[(int)Enum_Filter_Type.HLPF] = 0;
                }
                await Task.Delay(1);
                Page.GetSR_EQ();
                UpdataEqAndHpfSHowByStepEvent(Yyy.ToString());
                var _devRelated = GetDevParam(SelectedChannel!);
                var _type = SelectPeq.Channel == "LFE" ? Enum_Channel_Type.SubWoofer : Enum_Channel_Type.Speaker;
                List<string> casStrings = new(PropertyDev(_type).Speaker);
                // CT is removed, so the centre channel is never reset by the FilterOut branch.
                casStrings.Remove("CT");
                if (FilterOut)
                {
                    casStrings.ForEach(item =>
                    {
                        ReSet(_devRelated, item, Enum_Filter_Type.PEQ, (byte)(IsByPassOpen ?0:0xff));
                    });
                    if (!(_type is Enum_Channel_Type.Speaker or Enum_Channel_Type.SubWoofer))
                        _type = Enum_Channel_Type.Speaker;
                }
                // SS and DC devices send the HLPF SR directly; other devices go through a
                // per-channel group.
                if (_devRelated.DevType == Enum_DevType.SS || _devRelated.DevType == Enum_DevType.DC)
                {
                    GeneralDevTypeGroup(GeneralType, Once.SetHLPFSR, _type, _devRelated);
                }
                else
                    GeneralDevTypeGroup(GeneralType, (_devRelated) =>
                    {
                        GeneralByChannel(GeneralType, SelectPeq.Channel, (devinfo) =>
                        {
                            GeneralDevRelated.ByDevGroup(devinfo, (dev, a) => Once.SetHLPFSR(dev, a));
                        }, _devRelated, _type);
                    }, _devRelated);
            });
        }

        /// <summary>
        /// 滤波器类型切换命令
        /// </summary>
        private void SelectValueChanged_Evennt()
        {
            Task.Run(delegate
            {
                GeneralDevRelated.GeneralBaseAsync((devinfo) => Page.GetEqCofing(devinfo));
                GetLpsStandPremVal();
                Page.GetHpfCofing(SelectedChannel!);
                InitPageData(() => Page.GetHpfCofing(SelectedChannel!));
                ExecuteQueryParamsQueue(queryParamsQueue);
                Page.Hpf_LPF_updata();
            });
        }
        /// <summary>
        /// 粘贴滤波器参数并发送到设备
        /// </summary>
        /// <param name="Ex">发送的参数</param>
        /// <param name="devRel">设备信息</param>
        /// <param name="type">通道类型</param>
        /// <param name="chn">通道</param>
        /// <returns>始终为 true</returns>
        public bool PrasteFilter(string Ex, DevRelatedInfo devRel,Enum_Channel_Type type,string chn)
        {
            // The return value is always true and is given before the background send finishes, so
            // callers cannot learn whether it worked.
            Task.Run(() =>
            {
                if(type != Enum_Channel_Type.Speaker)
                {
                    DevRelatedInfo dev = GetDevParam(chn);
                    // PDid_Real is moved into PDid and then cleared, so a second call with the
                    // same info finds PDid_Real null.
                    dev.PDid = dev.PDid_Real;
                    dev.PDid_Real = null;
                    GeneralDevRelated.GeneralBaseAsync(() => Page.GetSrs(dev));
                    dev.AddIndexValue(SRSB);
                    SRSB = 0;
                    // Control indexes 2, 3 and 4 target SP devices; every other index targets DC.
                    var _type = UserControlIndex is 3 or 2 or 4 ? Enum_DevType.SP : Enum_DevType.DC;
                    dev.Update(4);
                    if (dev.DevType == Enum_DevType.SS || dev.DevType == Enum_DevType.DC)
                    {
                        var devinfo = new DevRelatedInfo(UserControlIndex).InitParameter();
                        devinfo.RuleID = dev.RuleID;
                        devinfo.PDid = dev.PDid;
                        devinfo.Channels = dev.Channels;
                        devinfo.DevType = dev.DevType;
                        var _packet = new Mconsole.Modules.Models.TCP.Packet();
                        // Payload length is 4 for DC and 2 otherwise. The 8-byte template is cut
                        // to 8 bytes for DC and 6 otherwise, to match.
                        var length = (_type == Enum_DevType.DC ? 4 : 2);
                        _packet.Inition(new DevData[]
                        {
                        new DevData()
                        {
                        type = _type,
                        data = new byte[]
                        {
                        0x40,0x00,0x200.GetBytesLow(),(byte)(0x200/8),0x00,0x00,0x00,0x00
                        }.Take(_type == Enum_DevType.DC ? 8 : 6).ToArray()
                        }
                        }, Software_Communication_Protocol.Planar_Dimension_Organize);

                        var frame = new DataFrame((int)Enum_API.PSR_SR_EQ, 0, 0x30, 0, (byte)length, _packet, devinfo);
                        var queue = new Queue<DataFrame>() { };
                        queue.Enqueue(frame);
                        while (queue.Count > 0)
                        {
                            PublicMethod.S_IDC.SendCommond(queue.Dequeue());
                            Task.Delay(1);
                        }
                        _packet.Inition(new DevData[]
                        {
                        new DevData()
                        {
                        type = _type,
                        data = new byte[]
                        {
                        0x40,0x00,0x200.GetBytesLow(),(byte)(0x200/8),0x00,0x00,0x00,0x00
                        }.Take(_type == Enum_DevType.DC ? 8 : 6).ToArray()
                        }
                        }, Software_Communication_Protocol.Planar_Dimension_Organize, _packet.UserControlIndex);
                        // The same frame object is reused: its package and API are swapped to
                        // PSR_SR_FILTER and it is queued again, so the EQ frame is sent before the
                        // filter frame.
                        frame.Package = _packet;
                        frame.DeviceDataParam.DeviceData[0].DevType = devinfo.DevType;
                        frame.API = (int)Enum_API.PSR_SR_FILTER;
                        queue.Enqueue(frame);
                        while (queue.Count > 0)
                        {
                            PublicMethod.S_IDC.SendCommond(queue.Dequeue());
                        }
                    }
                    else 
                    {
                        if ((type & Enum_Channel_Type.All) == Enum_Channel_Type.Speaker)
                        {
                            GeneralDevTypeGroup(Enum_DevType.SS, (_devRelated) => Once.SetHLPFSR(_type, _devRelated), type, dev);
                        }
                        else
                        {
                            var length = (_type == Enum_DevType.DC ? 4 : 2);
                            var tempgroup = _type == Enum_DevType.SS ? Software_Communication_Protocol.Planar_Dimension_Organize : Software_Communication_Protocol.AMX_SPX_AA_Independent;
                            Action<Mconsole.Modules.Models.TCP.Packet> actionpacket = delegate (Mconsole.Modules.Models.TCP.Packet package)
                            {
                                package.Inition(new DevData[]
                                {
                                new DevData()
                                {
                                type = _type,
                                data = new byte[]
                                {
                                0x40,0x00,0x200.GetBytesLow(),(byte)(0x200/8),0x00,0x00,0x00,0x00
                                }.Take(_type == Enum_DevType.DC ? 8 : 6).ToArray()
                                }
                                }, tempgroup);
                            };
                            Action<Mconsole.Modules.Models.TCP.Packet> action = (_packet2) =>
                            {
                                GeneralDevTypeGroup(Enum_DevType.SP, actionpacket, devRel.DevType);
                                GeneralDevTypeGroup(Enum_DevType.DC, actionpacket, devRel.DevType);
                            };
                            GeneralDevTypeGroup(_type, action, devRel, type);
                        }
                    }
                }
                var _devRelated = GetDevParam(chn);
                _devRelated.InitParameter(SpeakerId);
                // Bands beyond PEQ_DEC_COUNT with type All are sent as SubWofferSpeaker; all
                // others keep the given type.
                _devRelated.Update((int)(SelectIndex < Devs.PEQ_DEC_COUNT ? type : (type == Enum_Channel_Type.All ? Enum_Channel_Type.SubWofferSpeaker : type)));
                // For type All the frame goes to every speaker channel; otherwise it goes only to
                // chn.
                GeneralDevTypeGroup(GeneralType, Once, type == Enum_Channel_Type.All ? GeneralChannel!.Speaker : new List<string> { chn },
                (_devRelated, e) =>
                {
                    _devRelated.AddIndexValue(e);
                    _devRelated.PDid = GeneralType == Enum_DevType.SP ? SpeakerId : PowerAmpId;
                    _devRelated.Route(api + UserControlIndex );
                    QueryDevs(queryParamsQueue, new KeyValuePair<Action, DevRelatedInfo>(RefreshCurrentPage, _devRelated));
                    _devRelated.Send(Ex!);
                });
            });
            return true;
        }
        /// <summary>
        /// 加载model数据变化发送的消息
        /// </summary>
        /// <param name="key">数据类型</param>
        /// <param name="data">数据</param>
        private void ModelChangeEvent(string key, PEQModel data)
        {
            // The Fc is copied to SelectPeq before any branching, so it changes even for a band
            // that is not the current one.
            SelectPeq!.Fc = data.Fc;
            if (data.Name == Devs.PEQIndex.ToString())
            {
                if (SelectModel != null) SelectModel.IsSelect = false;
                SelectModel = data;
                SelectChangeEvent(SelectModel!);
            }
            MakeVisableLine(data);
            // "All" reloads defaults without sending; every other key sends the band through
            // Eq_SetValue.
            if (key == "All")
            {
                GetDefault(data);
                return;
            }
            Eq_SetValue(null,data);
        }
        #endregion
        #region 方法
        /// <summary>
        /// 重置EQ数据到界面更新
        /// </summary>
        private void ResetEq()
        {
            // Runs on the UI dispatcher, because the reset path calls this from Task.Run.
            Application.Current.Dispatcher.Invoke(() =>
            {
                for (int i = 0; i < Devs.PEQ_DEC_COUNT; i++)
                {
                    int index = i;
                    // Band 0 defaults to "102.5,0,0,..." and the other bands to
                    // "1023,-1490.11,700,...". The fields in use are Fc, Gain and Q; Fc is cut to
                    // int, so 102.5 becomes 102.
                    string x0 = ((index != 0) ? $"1023,-1490.11,700,1.41,0" : "102.5,0,0,5.23,0");
                    string z = x0;
                    string[] array = z.Split(',');

                    PEQModel tmodel = PEQList[index];
                    tmodel.Fc = (int)double.Parse(array[0]);
                    tmodel.Gain = double.Parse(array[1]);
                    tmodel.Q = double.Parse(array[2]);
                    tmodel.Name = index.ToString();
                }

                //恢复通用部分的设置
                HpfList["lbl_hp_type"].Key = ((byte)0).ToString();
                HpfList["lbl_hp_fc"].Key = ((ushort)20).ToString();
                HpfList["lbl_hp_njie"].Key = ((byte)(0)).ToString();
                HpfList["lbl_hp_status"].IsChecked = false;

                LpfList["lbl_lp_type"].Key = ((byte)(0)).ToString();
                LpfList["lbl_lp_fc"].Key = ((ushort)20000).ToString();
                LpfList["lbl_lp_njie"].Key = ((byte)(1)).ToString();
                LpfList["lbl_lp_status"].IsChecked = false;
                // 恢复默认选择选项
                SelectIndex = 0;
                //Visivility
                HpfVisibility = Visibility.Collapsed;
                LpfVisibility = Visibility.Collapsed;
                //GAIN
                MaxGain = 15;
                MinGain = -15f;
                //Q
                MaxQ = 10f;
                MinQ = 0.5f;
            });

        }

        /// <summary>
        /// Picks a default frequency for a channel from the (virtual or real) Fc list, using the
        /// two entries stored for that channel in inFrequencyMap.
        /// </summary>
        private float GetDefaultValue(Dictionary<string, List<int>> inFrequencyMap, string[] InVirFcList, string[] InFcList,bool isVirtual,string channel,int fcindex)
        {
            int keyfront = inFrequencyMap[channel][0];
            int keyback = inFrequencyMap[channel][1];
            // 0xff in both map slots means no default exists for this channel, so zero is returned
            // before any list is touched.
            if (keyfront == 0xff && keyback == 0xff)
                return 0;
            List<string> defaultlist = new(isVirtual?InVirFcList:InFcList);
            // The band's own Fc index is removed first, so the positions that keyfront and keyback
            // select refer to the list without it.
            if (fcindex != -1 && defaultlist.Contains(fcindex.ToString()))
                defaultlist.Remove(fcindex.ToString());
            if (keyback != 0xff)
                return float.Parse(defaultlist.Count - 1 >= (keyback >= 0x200 ? Convert.ToSByte($"-{((keyback - (keyfront != 0xff ? keyback : 0x0e)) % 0x100 + 1) % 4}") : (keyfront != 0xff ? keyfront < keyback ? (keyback - keyfront) % 0x100 + keyfront : (keyfront - keyback) % 0x100 + keyback : keyback)) ? defaultlist[(int)(keyback >= 0x200 ? Convert.ToSByte($"-{((keyback - (keyfront != 0xff ? keyback : 0x0e)) % 0x100 + 1) % 4}") : (keyfront != 0xff ? keyfront < keyback ? (keyback - keyfront) % 0x100 + keyfront : (keyfront - keyback) % 0x100 + keyback : keyback))] : "0");
            // Reached only when keyback is 0xff. It falls back to InFcList when the filtered list
            // is too short, and to "0" when both are too short, so float.Parse never sees a
            // missing entry.
            return float.Parse(defaultlist.Count - 1 >= keyfront ? defaultlist[keyfront] : InFcList.Count() - 1 >= keyfront?InFcList[keyfront]:"0");
        }
        /// <summary>
        /// peq图表切换命令
        /// ＜————效果为更改了datapanel的显示界面
        /// </summary>
        /// <param name="data">选中的图表项</param>
        private void SelectChangeEvent(PEQModel data)
        {
            // The last segment of ValuePath is a parameter position with 24 positions per band, so
            // position 50 selects band 50 / 24 + 1 = 3.
            int pos = int.Parse(data.ValuePath.Split('.').Last());
            ExcuteSelect($"lbl_peq_{pos / 24 + 1}_fc");
            ExcuteSelect($"lbl_peq_{pos / 24 + 1}_Q");
            ExcuteSelect($"lbl_peq_{pos / 24 + 1}_Gain");
        }
        /// <summary>
        /// 线条颜色
        /// </summary>
        /// <param name="num">线条序号</param>
        /// <returns>线条画刷</returns>
        private Brush GetLineColor(int num)
        {
            switch (num)
            {
                case 0:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF0000"));
                case 1:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F38500"));
                case 2:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3B3BFF"));
                default:
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F3011F"));

            }
        }

        /// <summary>
        /// 获取peq list
        /// </summary>
        private void GetPeqList()
        {
            switch (SelectPeq.Channel)
            {
                case "LF":
                case "RF":
                case "LS":
                case "RS":
                case "LR":
                case "RR":
                    PeqList = PeqLists;
                    Cfchannel = SpeakerAllChannels.ToArray();
                    HpfList = SpeakerHpfChannels;
                    LpfList = SpeakerLpfChannels;
                    PercentageFrequencyList = PercentageFrequencyLists;
                    PercentageVirFreqencyList = PercentageVirFreqencyLists;
                    PercentageInFrequencyList = PercentageInFrequencyLists;
                    PercentageInVirFrequencyList = PercentageInVirFrequencyLists;
                    PeqPageShowChannel = SpeakerPeqAllChannelList[SpeakerId];
                    HpfLpfPageShowChannel = SpeakerHpfLpfAllChannelList[SpeakerId];

        
                    break;
                case "LFE":
                    PeqList = PeqLists;
                    Cfchannel = SpeakerAllChannels.ToArray();
                    HpfList = SpeakerHpfChannels;
                    LpfList = SpeakerLpfChannels;
                    PercentageFrequencyList = PercentageFrequencyLists;
                    PercentageVirFreqencyList = PercentageVirFreqencyLists;
                    PercentageInFrequencyList = PercentageInFrequencyLists;
                    PercentageInVirFrequencyList = PercentageInVirFrequencyLists;


                    PeqPageShowChannel = SpeakerPeqAllChannelList[SpeakerId];
                    HpfLpfPageShowChannel = SpeakerHpfLpfAllChannelList[SpeakerId];

                    break;
                default:
                    PeqList = PeqLists;
                    Cfchannel = SpeakerAllChannels.ToArray();
                    HpfList = SpeakerHpfChannels;
                    LpfList = SpeakerLpfChannels;
                    PercentageFrequencyList = PercentageFrequencyLists;
                    PercentageVirFreqencyList = PercentageVirFreqencyLists;
                    PercentageInFrequencyList = PercentageInFrequencyLists;
                    PercentageInVirFrequencyList = PercentageInVirFrequencyLists;


                    PeqPageShowChannel = SpeakerPeqAllChannelList[SpeakerId];
                    HpfLpfPageShowChannel = SpeakerHpfLpfAllChannelList[SpeakerId];

                    break;
            }
        }

        /// <summary>
        /// EQ界面standbtn 按键逻辑处理
        /// </summary>
        /// <param name="data">当前peq</param>
        private void ExecuteEqBtnClick(Peq data)
        {
            switch (data.Channel)
            {
                case "LF":
                case "RF":
                case "LS":
                case "RS":
                case "LR":
                case "RR":
                case "LFE":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 更新Q和gain的最大值和最小值
        /// </summary>
        private void UpdateQandGainMinMaxVal()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                double val = 15;
                // The gain limit narrows to match the current gain: above 0 and up to 0.5 gives
                // ±0.5, above 0.5 and up to 1 gives ±1, and anything else, zero included, gives
                // ±15.
                if (Math.Abs(PEQList[Devs.PEQIndex].Gain) > 0 && Math.Abs(PEQList[Devs.PEQIndex].Gain) <= 0.5)
                {
                    val = 0.5;
                }

                if (Math.Abs(PEQList[Devs.PEQIndex].Gain) > 0.5 && Math.Abs(PEQList[Devs.PEQIndex].Gain) <= 1)
                {
                    val = 1;
                }

                MinQ = 0.5;
                MaxQ = 10;
                MinGain = -val;
                MaxGain = val;
            });
        }

        /// <summary>
        /// 隐藏线条方法
        /// </summary>
        /// <param name="key">线条关键字</param>
        private void MakeVisableLine(string key)
        {
            // With no selection on band 0 the chart keeps the device default point count and line
            // visibility is not touched.
            if (PEQList[0].SelectedItem is null)
            {
                ChartPointNum = Devs.PEQ_PointNum;
                return;
            }
            // Only the Point_35 value gives 35 points; any other SelectedItem text falls back to
            // Point_70.
            int pointnum = (int)(PEQList[0].SelectedItem.ToString() == ((int)Enum_Peq_Point_Num.Point_35).ToString() ? Enum_Peq_Point_Num.Point_35 : Enum_Peq_Point_Num.Point_70);
            // Both branches reset line visibility and the selected model; the else branch also
            // stores the new point count in ChartPointNum first.
            if ((pointnum == ChartPointNum))
            {
                PEQList.ForEach(x =>
                {
                    x.LineVisibility = x.VisibilityLine ? Visibility.Visible : Visibility.Collapsed;
                });
                // The pattern matches only the literal "Line_All", so other keys leave IsSelect
                // unchanged.
                if (key is not null and "Line_All")
                    PEQList[Devs.PEQIndex].IsSelect = true;
                SelectModel = PEQList[Devs.PEQIndex];
                return;
            }
            else
            {
                ChartPointNum = (uint)pointnum;
                PEQList.ForEach(x =>
                {
                    x.LineVisibility = x.VisibilityLine ? Visibility.Visible : Visibility.Collapsed;
                });
                if (key is not null and "Line_All")
                    PEQList[Devs.PEQIndex].IsSelect = true;
                SelectModel = PEQList[Devs.PEQIndex];
                return;
            };
        }

        private void MakeVisableLine(PEQModel item)
        {
            item.LineVisibility = item.VisibilityLine && item.InSelectShowLine ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 图表打点数 值变化
        /// </summary>
        /// <param name="chartPointNum">打点数</param>
        private void ChartPointChange(uint chartPointNum)
        {
            // The channel string must contain a comma. The number after the first comma plus 0x500
            // selects the user parameter.
            this.Page.User.Get((ushort)(this.SelectPeq.Channel.Split(',')[1].Parse() + 0x500)).InitParameter(283);
            this.Page.User.SendAsync();
            foreach (var line in LineList)
            {
                line.GetLine(SelectPeq.Channel, chartPointNum);
            }
        }
        /// <summary>
        /// 绘制图表数据
        /// </summary>
        /// <param name="peqs">peq参数</param>
        /// <param name="hpf">高通参数</param>
        /// <param name="lpf">低通参数</param>
        /// <param name="chartPointNum">打点数</param>
        /// <param name="allBypass">总开关</param>
        /// <returns>x轴和y轴数据</returns>
        private Tuple<double[],double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint chartPointNum,bool allBypass)
        {
            EQAlgorithm.tHlpfParam[] hlps = new EQAlgorithm.tHlpfParam[2] { new EQAlgorithm.tHlpfParam(), new EQAlgorithm.tHlpfParam() };
            // The algorithm always takes 8 EQ slots, so peqs must have at least 8 entries or
            // ResetEQAndHLP goes out of range.
            EQAlgorithm.tEqParam[] peqlist = new EQAlgorithm.tEqParam[8] { new EQAlgorithm.tEqParam(), new EQAlgorithm.tEqParam(), new EQAlgorithm.tEqParam(), new EQAlgorithm.tEqParam(), new EQAlgorithm.tEqParam(), new EQAlgorithm.tEqParam(), new EQAlgorithm.tEqParam(), new EQAlgorithm.tEqParam() };
            ResetEQAndHLP(peqs, hpf, lpf, ref hlps, ref peqlist, allBypass);
            int count = (int)chartPointNum;
            double[] yAxis = new double[count];
            double[] xAxis = new double[count];
            // The filter type passed to the plot is 0 when the filter is disabled and HlpfType + 1
            // otherwise, so 0 always means off.
            int hpftype = hlps[0].HlpfEnable == 0 ? 0 : hlps[0].HlpfType + 1;
            int lpftype = hlps[1].HlpfEnable == 0 ? 0 : hlps[1].HlpfType + 1;
            var yAxiss = EQAlgorithm.EqualizerPlot(peqlist, new double[1] { hz }, hlps, chartPointNum, 0, 0);
            var response = EQAlgorithm.EqualizerPlot(peqlist, hz, hlps, chartPointNum, hpftype, lpftype);

            // Both arrays are returned still filled with zeros; the plot results above are not
            // copied into them.
            return new(xAxis, yAxis);
        }
        /// <summary>
        /// 设置算法库的param值
        /// </summary>
        /// <param name="peqs">peq参数</param>
        /// <param name="hpf">高通参数</param>
        /// <param name="lpf">低通参数</param>
        /// <param name="hlps">算法库高低通参数</param>
        /// <param name="peqlist">算法库peq参数</param>
        /// <param name="allBypass">总开关</param>
        private void ResetEQAndHLP(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, ref EQAlgorithm.tHlpfParam[] hlps, ref EQAlgorithm.tEqParam[] peqlist, bool allBypass)
        {
            for (int i = 0; i < 8; i++)
            {
                // allBypass true means filters are active. A band is enabled only if it is not
                // switched off and is selected; allBypass false disables every band and both pass
                // filters.
                peqlist[i].enable = (byte)(allBypass ? (peqs[i].IsOffFilter == 0 ? peqs[i].IsSelect : 0) : 0);
                peqlist[i].frequency = (uint)peqs[i].Fc;
                // Q is written into several fields: bandwidth, shelf slope, and slope cut to an
                // int. Each filter type reads the field it needs.
                peqlist[i].bandwidth = Equalizer.Q2BW(peqs[i].Q);
                peqlist[i].shelf_slope = (float)peqs[i].Q;
                peqlist[i].slope = (int)peqs[i].Q;
                peqlist[i].gain = (float)peqs[i].Gain;
                peqlist[i].type = (int)peqs[i].Type;
            }
            hlps[0].HlpfEnable = allBypass ? (byte)ToInt(hpf.IsSelect) : (byte)0;
            hlps[0].HlpfType = (byte)hpf.Type;
            hlps[0].frequency = hpf.Fc;
            hlps[0].filter_order = hpf.Njie;

            hlps[1].HlpfEnable = allBypass ? (byte)ToInt(lpf.IsSelect) : (byte)0;
            hlps[1].HlpfType = (byte)lpf.Type;
            hlps[1].frequency = lpf.Fc;
            hlps[1].filter_order = lpf.Njie;

        }


        /// <summary>
        /// pep界面的确认按键命令
        /// </summary>
        private void ExecuteEqPresetCommand()
        {
            var channel = (Entities.Peq_Channel?.Key ?? SelectPeq.Channel);
            Models.Speaker speaker = new() { Data = this.PercentageProcess.Datadic[channel] };
            // If every pop flag is "true" the OutVore data is added; otherwise only the listed
            // channels that also appear in PopFlag.channels are added.
            if (PopFlag.every(x => x.Value.ToLower() == "true"))
            {
                speaker.Add(this.PercentageProcess.Datadic[OutVore]);
            }
            else
            {
                foreach (var key in Entities.Peq_Channel!.Value.Split(','))
                {
                    if (PopFlag.channels.Contains(key))
                    {
                        speaker.Add(this.PercentageProcess.Datadic[key]);
                    }
                }
            }
            if (speaker.Check(ProPercentageOfSpeakers))
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Walks a fixed tree of main-window items (Hardware, then Speaker, then
                        // Patch). Any change to that layout breaks this cast chain.
                        ParamModel valuePairs = (ParamModel)((((App.Current.MainWindow.Content as AdvancedMainView)!.Items[0] as Hardware)!.Items[2] as Speaker)!.Items[0] as Patch)!.PresetList.First(p => p.KeyType == "Limit");
                        ProPercentageOfSpeakers = new()
                        {
                            dfCell = Math.Abs(double.Parse(valuePairs.DataValue)),
                            dfDRCThreshold = LimitTrafficAndRange(double.Parse(valuePairs.DataValue) + 8.0, -24.0, 0.0),
                            dfDRCNgLevel = LimitTrafficAndRange((double)valuePairs.Values.ElementAt(1).Key.ToString().Split('_')[4].Parse(), -80.0, -20.0),
                            cbClippingBypass = Enum_PresetClippingBypass.UnLock,
                            cbLA_UMP_BypassEQ_Bass = Enum_PresetCbBypass.UnLock,
                            cbMLA_UMP_BypassEQ_Treble = Enum_PresetCbBypass.UnLock,
                            cbLA_UMP_BypassEQ_Master = Enum_PresetCbBypass.UnLock,
                            cbMLA_UMP_BypassEQ_Peak2 = Enum_PresetCbBypass.UnLock,
                            cbLA_UMP_BypassEQ_Speaker = Enum_PresetCbBypass.UnLock,
                            cbMLA_DynEQ_BypassEQ_Peak1 = Enum_PresetCbBypass.UnLock,
                            cbMLA_UMP_BypassEQ_Quantum = Enum_PresetCbBypass.UnLock,
                            cbASL_BypassEQ_Peak3 = Enum_PresetCbBypass.UnLock,
                            cbVLF_UMP_BypassEQ_VLS = Enum_PresetCbBypass.UnLock
                        };
                        ExcutePopFlag(valuePairs);
                        ExcuteOutVore(ProPercentageOfSpeakers.cbClippingBypass == Enum_PresetClippingBypass.Locked);
                        SingleFilter.UpdataChannelDevParam();
                    });
                }
                catch (Exception e)
                {
                }
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ToastShow(Lang.Toast_Speaker_Limiter_preset_failed);
                });
            }
        }

        /// <summary>
        /// 如果EQ处于Speaker_Preset_Lock_Writer_Enable = 0x01时，改变EqBypass状态；
        /// </summary>
        /// <param name="channel">通道</param>
        public void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
            if(islocked)
            {
                ParamModel valuePairs = (ParamModel)((((App.Current.MainWindow.Content as AdvancedMainView)!.Items[0] as Hardware)!.Items[2] as Speaker)!.Items[0] as Patch)!.PresetList.
                    First();
                // A DataValue of "0" sets every band's bypass; any other value clears them. Both
                // branches then send the change twice, once with FilterOut false and once with it
                // true.
                if (valuePairs.DataValue == "0")
                {
                    foreach (var item in this.EqAllBypasslist)
                    {
                        item.Value.IsChecked = true;
                    }
                    var _devRelated = GetDevParam(channel);
                    FilterOut = false;
                    GeneralDevTypeGroup(GroupType,(_devRelated) => Eq_SetValue(key: EqAllBypasslist["lbl_eq_all"]), _devRelated);
                    FilterOut = true;
                    GeneralDevTypeGroup(GroupType,(_devRelated) => Eq_SetValue(key: EqAllBypasslist["lbl_eq_all"]), _devRelated);
                    this.GetEqCofing(channel);
                }
                else
                {
                    foreach (var item in this.EqAllBypasslist)
                    {
                        item.Value.IsChecked = false;
                    }
                    var _devRelated = GetDevParam(channel);
                    FilterOut = false;
                    GeneralDevTypeGroup(GroupType,(_devRelated) => Eq_SetValue(key: EqAllBypasslist["lbl_eq_all"]), _devRelated);
                    FilterOut = true;
                    GeneralDevTypeGroup(GroupType,(_devRelated) => Eq_SetValue(key: EqAllBypasslist["lbl_eq_all"]), _devRelated);
                    this.GetEqCofing(channel);
                }
            }
        }

        /// <summary>
        /// 发送时间的方法
        /// </summary>
        /// <param name="queue">待发送的数据帧</param>
        /// <param name="devRelated">设备信息</param>
        private void TaskDelaySendEQ(Queue<DataFrame> queue, DevRelatedInfo devRelated)
        {
            while (queue.Count > 0)
            {
                DataFrame frame = queue.Dequeue();
                S_IDC.SendCommond(frame);
                // Frames are sent 50 ms apart to pace them, and this blocks the calling thread
                // until the queue is empty.
                Task.Delay(50).Wait();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Hpf 是否显示
        /// </summary>
        private Visibility hpfVisibility = Visibility.Collapsed;
        public Visibility HpfVisibility
        {
            get { return hpfVisibility; }
            set { 
                hpfVisibility = value;
                RaisePropertyChanged();
            }               
        }

        /// <summary>
        /// lpf
        /// </summary>
        private Visibility lpfVisibility = Visibility.Collapsed;
        public Visibility LpfVisibility
        {
            get { return lpfVisibility; }
            set
            {
                lpfVisibility = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region Eq 的统一属性

        /// <summary>
        /// 当前图表打点数
        /// </summary>
        private uint chartPointNum;
        public uint ChartPointNum
        {
            get { return chartPointNum; }
            set
            {
                chartPointNum = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择类型，0-5那一行。在对应到peq图形界面的时候，只能是0-5，因为图形界面只能显示7个,BYPASS是除图表外的东西
        /// </summary>
        private int selectPeqIndex;
        public int SelectPeqIndex
        {
            get { return selectPeqIndex; }
            set
            {
                selectPeqIndex = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// pep通用部分bypass开关图标数据存入
        /// </summary>
        private string selectButton="";
        public string SelectButton
        {
            get { return selectButton; }
            set { 
                selectButton = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Holds one model per EQ band. Index 0 acts as the overall line that other code checks
        /// before anything else.
        /// </summary>
        private ObservableCollection<PEQModel> peqlist;
        public ObservableCollection<PEQModel> PEQList
        {
            get { return peqlist; }
            set
            {
                peqlist = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择的选项数据存储
        /// </summary>
        private KeyValuePair<string, byte> selecteditem;
        public KeyValuePair<string, byte> SelectedItem
        {
            get { return selecteditem; }
            set
            {
                selecteditem = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择类型选择按键存储
        /// </summary>
        private PEQModel selectModel;

        public PEQModel SelectModel
        {
            get { return selectModel; }
            set
            {
                selectModel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 存储当前的peq类型
        /// </summary>
        private Peq selectpeq;
        public Peq SelectPeq
        {
            get { return selectpeq; }
            set
            {
                selectpeq = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// EQ界面的选项数据
        /// </summary>
        private Dictionary<string, ProPeq[]> peqlistdic;
        public Dictionary<string, ProPeq[]> PeqList
        {
            get { return peqlistdic; }
            set { peqlistdic = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// pep界面的Hpf的选项参数
        /// </summary>
        private Dictionary<string, ProHlpf> hpfList;
        public Dictionary<string, ProHlpf> HpfList
        {
            get { return hpfList; }
            set
            {
                hpfList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// pep界面的Lpf的选项参数
        /// </summary>
        private Dictionary<string, ProHlpf> lpfList;
        public Dictionary<string, ProHlpf> LpfList
        {
            get { return lpfList; }
            set
            {
                lpfList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// pep界面 7个滤波器的七个EQ_Bypass状态
        /// </summary>
        private Dictionary<string, ProBypass> onestylebypass;
        
        public Dictionary<string, ProBypass> EqAllBypasslist
        {
            get { return onestylebypass; }
            set
            {
                onestylebypass = value;
                RaisePropertyChanged();
            }
        }

        #region EQ Checked
        /// <summary>
        /// byssApss选择的默认值
        /// </summary>
        private int selectedIndex = 0;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 单选组名
        /// </summary>
        private string eQBtnGroupName = "EQ_GROUP";
        public string EQBtnGroupName
        {
            get { return eQBtnGroupName; }
            set
            {
                eQBtnGroupName = value;
                RaisePropertyChanged();
            }
        }
        #endregion



        #endregion
        #region EQ静态图表

        private double[] phaseLine;
        public double[] PhaseLine
        {
            get { return phaseLine; }
            set
            {
                phaseLine = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 存储线条所有数据
        /// </summary>
        private ObservableCollection<EQChartModel> linelist;
        public ObservableCollection<EQChartModel> LineList
        {
            get { return linelist; }
            set
            {
                linelist = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择线条
        /// </summary>
        private EQChartModel selectLine;
        public EQChartModel SelectLine
        {
            get { return selectLine; }
            set
            {
                selectLine = value;
                RaisePropertyChanged();
            }
        }

        private int? changeKey = null;
        public int? ChangeKey
        {
            get { return changeKey; }
            set { changeKey = value; RaisePropertyChanged(); }
        }

        #endregion        
        #region Rules 500-1000
        private double maxGain = 15;
        /// <summary>
        /// Gain的最大值
        /// </summary>
        public double MaxGain
        {
            get { return maxGain; }
            set
            {
                maxGain = value;
                RaisePropertyChanged();
            }
        }

        private double maxQ = 10f;
        /// <summary>
        /// Q的最大值
        /// </summary>
        public double MaxQ
        {
            get { return maxQ; }
            set
            {
                maxQ = value;
                RaisePropertyChanged();
            }
        }

        private double minGain = -15;
        /// <summary>
        /// Gain的最小值
        /// </summary>
        public double MinGain
        {
            get { return minGain; }
            set
            {
                minGain = value;
                RaisePropertyChanged();
            }
        }

        private double minQ = 0.5;
        /// <summary>
        /// Q的最小值
        /// </summary>
        public double MinQ
        {
            get { return minQ; }
            set
            {
                minQ = value;
                RaisePropertyChanged();
            }
        }
        #endregion


        #region Eq的复制粘贴属性

        /// <summary>
        /// 复制的EQ参数
        /// </summary>
        private CopyEqModel CopyEQData = new CopyEqModel();

        #endregion

        /// <summary>
        /// 全局DB值展示
        /// </summary>
        private string decibelModel=Lang.右电平;
        public string DecibelModel
        {
            get { return decibelModel; }
            set
            {
                decibelModel = value; RaisePropertyChanged();
            }
        }
        #region Param
        private int decCount;
        public int DecCount
        {
            get { return decCount; }
            set { decCount = value; RaisePropertyChanged(); }
        }

        private double maxTickGain = 24;
        /// <summary>
        /// Speakerdb界面的最大值
        /// </summary>
        public double MaxTickGain
        {
            get { return maxTickGain; }
            set { maxTickGain = value; RaisePropertyChanged(); }
        }


        private double minTickGain = -24;
        /// <summary>
        /// Speakerdb界面的最小值
        /// </summary>
        public double MinTickGain
        {
            get { return minTickGain; }
            set { minTickGain = value; RaisePropertyChanged(); }
        }


        /// <summary>
        /// Scroll step for the gain input, set to the small step.
        /// </summary>
        private int steptGain = (int)Enum_LeimiStepValue.Small_Step;
        /// <summary>
        /// 输入框每次鼠标滚动的步长
        /// </summary>
        public int SteptGain
        {
            get { return steptGain; }
            set { steptGain = value; RaisePropertyChanged(); }
        }
        #endregion
    }
}
