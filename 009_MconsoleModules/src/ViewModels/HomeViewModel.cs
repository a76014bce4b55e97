using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Mconsole.Commom.Attributes;
using Mconsole.Commom.Models.Database;
using Mconsole.Commom.MVVM;
using Mconsole.Commom.Services;
using Mconsole.Controls.Control.FunctionButton;
using Mconsole.Controls.Helpers;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.Views.FunctionViews;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using System.Threading.Tasks;
using DevOperate;
using Mconsole.Commom.Controls.ChannelModels;
using Mconsole.Commom.Helpers;
using Mconsole.Commom.Models.BPMN;
using Mconsole.Commom.ConfigHelper;
using Mconsole.Modules.Models.Home;
using Mconsole.Modules.Views.ProcessViews.HomeView;
using Mconsole.Commom.Models.Device;
using Mconsole.Commom.Models.DSP;
using System.Windows.Threading;
using System.Threading;
using static Mconsole.Commom.Controls.MessageViewer;
using Mconsole.Controls.Control.Model;
using Mconsole.Commom.Models.SignalModel;
using Mconsole.Commom.StateManager;
using Mconsole.Commom.Helpers.VideoHelper;
using Mconsole.Commom.VideoModels;
using Button = System.Windows.Controls.Button;
using Window = System.Windows.Window;
using DevOperate.Message;
using Mconsole.RBAC.ViewModels.UserManage;
using System.Linq.Dynamic.Core;
using Mconsole.Commom.Models.Mediator;
using Mconsole.Modules.Models.WindowManageModel;
using Mconsole.Commom;
using Mconsole.Commom.Enum;
using Mconsole.Modules.ProcessControl;
using Mconsole.Modules.Views.WindowManageView;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using Prism.Events;
using DevOperate.Enum;
using System.ComponentModel;
using Mconsole.Commom.EventAggregatorEvents;

namespace Mconsole.Modules.ViewModels
{
    public partial class HomeViewModel : RegionViewModelBase, IDisposable
    {
        #region 属性
        /// <summary>
        /// 父窗口
        /// </summary>
        public MediatorBase Mediator { get; set; }
        public string Name { get; set; } = "主控界面";
        public bool ProgressVisible { get; set; } = true;
        public double Max { get; set; }
        public double Value { get; set; }
        public HomeParamModel HomeSources { get; set; } = new HomeParamModel();
        #endregion

        #region 事件
        /// <summary>
        /// 预设模式
        /// </summary>
        #region 预设调用，反馈
        //执行add预设
        private void DevExecutePreset(int index, string key)
        {
            try
            {
                // Bail-out path: with no open device or an index of -1 there is nothing to run, so
                // the progress view is closed and the mediator, when set, reports the failure
                // under the caller's key.
                if (devSourece == null || !devSourece.IsOpen || index == -1)
                {

                    this.CloseProccessed();
                    if (Mediator != null)
                        Mediator.ExecuteMessage(key, "切换了无效的设备", 0, 0);

                    return;
                }

                var _param = new ParaInit.Config.Param();
                // The preset count comes from the parameter length at the given index, while the
                // loop below reads each preset by its position i, not by that index.
                this.curDevRel.TotalPresetNum = vh.GetParamLength(index);
                for (int i = 0; i < this.curDevRel.TotalPresetNum; i++)
                {

                    ParaInit.Config.Preset _preset = vh.GetDataByIndex(i).GetParam();

                    // PresetConut, CurPreset, EventCount and CurPreParam are written before each
                    // step runs, so anything watching curDevRel sees which preset and parameter is
                    // in flight.
                    this.curDevRel.PresetConut = i;
                    this.curDevRel.CurPreset = _preset;

                    for (int j = 0; j < _preset.Param.Count; j++)
                    {

                        _param = _preset.Param[j].GetParam();
                        curDevRel.EventCount = j;
                        this.curDevRel.CurPreParam = _param;
                        // Each parameter executes against this view-model; a false result stops
                        // the whole run at once, marks it as failed through the time-out path and
                        // skips the save-model step and Finish(true).
                        bool result = _param.Execute(this);
                        if (!result)
                        {
                            DevExecutePresetTimeOut();
                            return;
                        }

                        // Progress is measured against the parameter count of the current preset,
                        // so the bar restarts for every preset instead of spanning the whole run.
                        PresetExecuteProcess(j, curDevRel.CurPreParam.Param.Count - 1, result);
                        // A 300 ms pause follows each successful parameter, so a preset of 5
                        // parameters takes at least 1.5 s; this call blocks whichever thread runs
                        // the method.
                        Thread.Sleep(300);
                    }

                }


                // Stored values are only pushed once every preset has run; with no save model this
                // step is skipped.
                if (vh._SaveModel != null)
                {
                    // Channel numbers given to GetProChanel_Name are 1-based, so element i of
                    // QunVal goes to channel i + 1.
                    for (int i = 0; i < vh._SaveModel.QunNums; i++)
                    {
                        devSourece.UpdateQunPorm(devSourece.GetProChanel_Name(Enum_Channel_Type.QUN, i + 1).toChanelIndex, Enum_MedaiProcess.Bass, (int)vh._SaveModel.QunVal[i]);
                    }
                    // Both loops resolve channels through the QUN channel type and the Bass
                    // process; the voice loop differs only in calling UpdateVoicePorm.
                    for (int i = 0; i < vh._SaveModel.VoiceNums; i++)
                    {
                        string vStr = vh._SaveModel.VoiceVal[i];
                        int vInt;
                        // Voice values are stored as text; an entry that does not parse as an
                        // integer is skipped and the loop moves on.
                        if (int.TryParse(vStr, out vInt))
                        {
                            devSourece.UpdateVoicePorm(devSourece.GetProChanel_Name(Enum_Channel_Type.QUN, i + 1).toChanelIndex, Enum_MedaiProcess.Bass, vInt);
                        }
                    }
                }

                // Success is recorded before the progress view is closed; the 100 ms pause comes
                // between the two.
                this.curDevRel.Finish(true);
                Thread.Sleep(100);
                // Closing is queued on a pool thread through Dispatcher.CurrentDispatcher, which
                // is the dispatcher of that pool thread, not of the UI.
                Task.Run(() =>
                {
                    Dispatcher.CurrentDispatcher.Invoke(() =>
                    {
                        this.CloseProccessed();
                    });
                });
            }
            catch (Exception ex)
            {
            }
        }
        //返回预设进度
        private void PresetExecuteProcess(double value, double max, bool result)
        {
            // value and max are 0-based, so both are raised by one: step j = 2 of max = 4 shows 3
            // of 5.
            curDevRel.PresetTotal = max + 1;
            curDevRel.PresetFinish = value + 1;
            this.Max = 1.0 * max + 1;
            this.Value = 1.0 * value + 1;
            // The bar hides once value reaches max, which is the last parameter of the preset.
            this.ProgressVisible = (max - value) != 0;
        }
        //超时
        private void DevExecutePresetTimeOut()
        {
            // Closing the progress view comes before marking the run as failed.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                this.CloseProccessed();
                this.curDevRel.Finish(false);
            });
        }

        #endregion
        #region Dispose
        public void Dispose()
        {
        }
        #endregion

        #endregion
        #region 属性
        public DelegateCommand<string> FuncCommand { get; }

        public event Action<FunctionViewModel, ObservableCollection<FunctionViewModel>> FunctionViewScrollMoveEvent;
        public DelegateCommand<FunctionViewModel> SelectCommand { get; }
        #region 属性
        public DevMess CurMess
        {
            get
            {
                return this.curMess;
            }
        }
        public DevRelatedInfo CurDevRel
        {
            get
            {
                return this.curDevRel;
            }
        }
        public Control MaxView { get; set; }
        public Control MinView { get; set; }
        public Control Meeting { get; set; }
        public FunctionViewModel View { get; set; }
        public bool IsMax { get; set; } = true;
        public bool EnableMeeting { get; set; } = true;
        public double ViewHeigth { get; set; }
        public bool FunctionViewVisibility { get; set; } = true;
        /// <summary>
        /// 功能条代码实例
        /// </summary>
        public ObservableCollection<FunctionViewModel> FunctionList { get; set; }
        /// <summary>
        /// 工艺代码实例
        /// </summary>
        public ObservableCollection<ProcessListModel> ProcessList { get; set; }

        public ScrollViewer BtnScrollViewer { get; set; }

        public ScrollViewer ViewScrollViewer { get; set; }
        public bool FirDesignerShow { get; set; } = true;
        public bool AMPViewVisibility { get; set; } = true;
        public bool AMPBtnVisibility { get; set; } = true;

        public UserControl AMPView { get; set; }

        /// <summary>
        /// 权限
        /// </summary>
        public bool Lock { get; set; } = true;

        /// <summary>
        /// 加载视图可见性
        /// </summary>
        public bool LoadingVisible { get; set; } = true;

        public bool IsChannelListVisible { get; set; } = true;
        #endregion

        /// <summary>
        /// Empty virtual hook that derived view-models may override.
        /// </summary>
        protected virtual void OnPresetLocChanged_Action()
        {
        }

        #endregion

        #region 方法
        #region 按钮切换视图执行命令
        /// <summary>
        /// Selects the function bar whose button tag equals key; does nothing when the list is
        /// empty, the tag is unknown or that bar is already the current view.
        /// </summary>
        public void Func_Click(string key)
        {
            if (FunctionList == null || FunctionList.Count <= 0) return;
            var btnmodel = FunctionList.FirstOrDefault(p => p.Button.tag == key);
            if (btnmodel == null || View == btnmodel) return;
            SelectCommand.Execute(btnmodel);
        }
        #endregion

        #region 集合变化
        private void FunctionViewScrollMoveMethod(FunctionViewModel model)
        {
            // Passes the whole list along with the model so the handler can work out the scroll
            // position of the bar.
            FunctionViewScrollMoveEvent?.Invoke(model, FunctionList);
        }
        #endregion

        #region 根据设备类型，创建设备数据
        /// <summary>
        /// Builds the main screen for one device: loads its stored configuration, picks a driver
        /// from the type name, connects, then builds the function and process groups. A blank id
        /// leaves everything as it is.
        /// </summary>
        public void CreateData(string deviceID)
        {
            try
            {
                LogUtils.Info(LogType.InitialLog, $"CreateData->  开始加载主页面设备配置信息:点击指令:");
                if (!string.IsNullOrWhiteSpace(deviceID))
                {
                    // isCreate marks a build in progress; it is reset to false at the end of this
                    // block and again when LoadingFileSouce finishes, but an exception here skips
                    // the reset.
                    isCreate = true;
                    #region 初始化类对象
                    //获取设备
                    var device = MconsoleConfigHelper.Instance.GetObject(deviceID) as DeviceConfiguration;//数据库获取
                    if (device != null)
                    {
                        devSourece = ConfigInit.GetDevice(device.TypeName);
                        if (devSourece != null)
                        {
                            // The driver keeps the configuration id so later lookups can tie back
                            // to this device.
                            devSourece.id = deviceID;
                            //设备连接
                            var res = this.devSourece.Connect(device);
                            LogUtils.Info(LogType.InitialLog, $"DEVICE->  通讯管理：设备型号[{device.Name}]:{res.Message}");
                            // A failed connection skips the group building, but the preset steps
                            // and the function settings are still prepared below.
                            if (res.IsSuccess)
                            {
                                curMess = devSourece.GetInit;
                                // Only the "INIT_SUCEESS" reason counts as a good init; any other
                                // reply replaces curMess with an error message holding the
                                // connection's message.
                                if (curMess != null && curMess.Because == "INIT_SUCEESS")
                                {
                                    //设备版型标准衔接
                                    ConfigInit.Model = devSourece.ModelID;
                                    // Models "3ZE" and "3ZX" never read function tables from the
                                    // database and always load their layout from the model and
                                    // version file. The groups are still created empty so later
                                    // code can use them.
                                    switch (devSourece.ModelID)
                                    {
                                        case "3ZE":
                                        case "3ZX":
                                            //函数组
                                            funcGroup = new Dictionary<Action<List<FunctionConfiguration>, DevMess>, List<FunctionConfiguration>>();
                                            medFuncGroup = new Dictionary<string, Action<List<FunctionConfiguration>, DevMess>>();
                                            Mconsole.Modules.LoadingFileConfigHelper.Instance.LoadFromFile(devSourece.Model, devSourece.Version);
                                            break;
                                        default:
                                            //函数组
                                            funcGroup = new Dictionary<Action<List<FunctionConfiguration>, DevMess>, List<FunctionConfiguration>>();
                                            medFuncGroup = new Dictionary<string, Action<List<FunctionConfiguration>, DevMess>>();

                                            // Other models take their function bars and process
                                            // groups from the database, keyed by ConfigInit.Model.
                                            List<FunctionConfiguration> functionConfigurations, processConfigurations;
                                            //从数据库中加载功能结构
                                            functionConfigurations = MconsoleConfigHelper.Instance.GetDeviceFunctions(ConfigInit.Model).ToList();
                                            processConfigurations = MconsoleConfigHelper.Instance.GetDeviceProcesss(ConfigInit.Model).ToList();
                                            //字段序字节，并赋值字段型
                                            this.EndianConverter(ref functionConfigurations);
                                            this.EndianConverter(ref processConfigurations);

                                            // If either list is empty, the file layout is used
                                            // instead and no groups are built from the database.
                                            if (functionConfigurations == null || functionConfigurations.Count <= 0 || processConfigurations == null || processConfigurations.Count <= 0)
                                            {
                                                //提示：功能配置为空，读取默认配置显示
                                                Mconsole.Modules.LoadingFileConfigHelper.Instance.LoadFromFile(devSourece.Model, devSourece.Version);
                                                break;
                                            }
                                            //处理屏蔽字与高低八位字节序不对的问题
                                            //配置功能组
                                            LogUtils.Info(LogType.InitialLog, $"CreateData->  开始加载主页面设备 {devSourece.Name} 功能条配置信息");
                                            // Function groups are built before process groups;
                                            // both are given the init message from the device.
                                            this.GreateFuncGroup(functionConfigurations, curMess);
                                            this.GreateMedFunGroup(processConfigurations, curMess);

                                            break;
                                    }

                                }
                                else
                                {
                                    curMess = new DevMess() { Type = Enum_Cmd_Type.Error, SetSucess = false, Because = res.Message };
                                }
                            }

                            #region 设置面板
                            // The preset steps are read even when the connection failed, so the
                            // preset list exists for a retry.
                            this.GreateFlowPath();
                            #endregion
                            this.InitFuncSetting();
                        }
                        else
                        {
                            // An unknown type name gives an error message and skips the
                            // connection, the preset steps and the function setup.
                            curMess = new DevMess() { Type = Enum_Cmd_Type.Error, SetSucess = false, Because = "未定义的设备型号" };
                        }
                    }
                    isCreate = false;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the screen keeps whatever state was built before the
                // failure.
                LogUtils.Error(LogType.InitialLog, $"LOAD->  配置：加载主页面类配置信息发生错误:{ex.Message}");
            }

        }
        #endregion
        #region 选项卡选择变更
        /// <summary>
        /// Sets which of the two extra panels is shown for the chosen tab; "双解压限" turns both on.
        /// </summary>
        private void SetFunctionViewVisibility(FunctionViewModel model)
        {
            if (model == null) return;
            //调双解显示面板
            if (HomeSources != null)
            {
                HomeSources.IsF3 = model.Button.tag.ToString() == "基本设置" || model.Button.tag.ToString() == "双解压限";
                HomeSources.IsF4 = model.Button.tag.ToString() == "高级设置" || model.Button.tag.ToString() == "双解压限";
            }
        }
        #endregion

        #region 子控件事件/静态函数


        #region 通道选择

        /// <summary>
        /// Handles a channel pick inside a process panel: clears the driver's preset state, applies
        /// the channel switch values of the matching model, then runs the current preset again.
        /// </summary>
        private void ProcessSelect(string key, string channal)
        {
            // No process list means nothing happens; in particular the preset reset below is
            // skipped.
            if (ProcessList == null || ProcessList.Count <= 0) return;

            devSourece.ResetPreset();

            // The key is searched across every process group, and the first group holding a model
            // with that key wins.
            var viewModel = ProcessList.Select(res => res.ProcessModels.FirstOrDefault(c => c.Key == key)).FirstOrDefault(m => m != null);

            if (viewModel != null)
            {
                foreach (var item in viewModel.ViewModels)
                {
                    // Channel "1" matches only the "Up_CH" model and channel "2" only "Down_CH";
                    // the two branches are otherwise the same.
                    if (item is IChannelPreset && channal == "1" && item.Name == "Up_CH")
                    {
                        // Switch values are only applied while the driver is running the
                        // "HOME_CH_SWITCH" preset.
                        if (devSourece.IsProcessingPreset("HOME_CH_SWITCH"))
                        {
                            if (item.PropertyValues is Dictionary<string, string> DevValues)
                            {
                                // An empty value set ends the whole method, so the remaining
                                // models are not refreshed and the preset is not run.
                                if (DevValues == null || DevValues.Count <= 0)
                                    return;
                                if (DevValues.ContainsKey("Main_Ch") || DevValues.ContainsKey("Side_Ch"))
                                {
                                    var values = DevValues.ToDictionary(p => { return p.Key; }, p => { return p.Value; });
                                    // Main_Ch sets the identified channel and takes the target
                                    // channel from the global state; Side_Ch sets the side
                                    // channel. A value that does not parse is ignored.
                                    if (values.ContainsKey("Main_Ch") && int.TryParse(values["Main_Ch"], out int val))
                                    {
                                        devSourece.IdentCh = val;
                                        devSourece.TargetCh = StateMgr.Channel;
                                    }

                                    if (values.ContainsKey("Side_Ch") && int.TryParse(values["Side_Ch"], out int val1))
                                    {
                                        devSourece.SiedChannal = val1;
                                    }
                                }
                            }
                        }
                    }
                    else if (item is IChannelPreset && channal == "2" && item.Name == "Down_CH")
                    {
                        if (devSourece.IsProcessingPreset("HOME_CH_SWITCH"))
                        {
                            if (item.PropertyValues is Dictionary<string, string> DevValues)
                            {
                                if (DevValues == null || DevValues.Count <= 0)
                                    return;
                                if (DevValues.ContainsKey("Main_Ch") || DevValues.ContainsKey("Side_Ch"))
                                {
                                    var values = DevValues.ToDictionary(p => { return p.Key; }, p => { return p.Value; });
                                    if (values.ContainsKey("Main_Ch") && int.TryParse(values["Main_Ch"], out int val))
                                    {
                                        devSourece.IdentCh = val;
                                        devSourece.TargetCh = StateMgr.Channel;
                                    }

                                    if (values.ContainsKey("Side_Ch") && int.TryParse(values["Side_Ch"], out int val1))
                                    {
                                        devSourece.SiedChannal = val1;
                                    }
                                }
                            }
                        }
                    }
                    // Every model in the group refreshes its parameters, not only the one that
                    // matched.
                    item.DoChangeParameter();
                }
            }

            // The preset index is read from the device message, so this needs CurMess to be set.
            this.DevExecutePreset(this.CurMess.PresetToIndex, "COMMON");
        }
        #endregion
        #endregion
        #region 生成
        #region 单功能条功能信息集合
        #region 根据数据库配置，生成data数据对象
        /// <summary>
        /// 根据功能配置信息，生成对象实例
        /// </summary>
        /// <param name="Functionlist"></param>
        public List<FunctionModel> GetFunlist(List<FunctionConfiguration> Functionlist)
        {
            //定义变量
            List<FunctionModel> model = new List<FunctionModel>();
            try
            {
                //通过循环初始化键值，描述名、image地址、显示隐藏、启用
                #region 解析按钮加载方法
                if (Functionlist != null && Functionlist.Count > 0)
                {
                    foreach (FunctionConfiguration func in Functionlist.Where(p => p.IsShown == 1))
                    {
                        func.Button_Init(devSourece.ModelID, out FunctionModel fmodel);

                        //add to modellist
                        model.Add(fmodel);
                    }
                }
                #endregion
            }
            catch
            {
            }
            return model;
        }
        #endregion
        #endregion
        #region 函数组功能条信息集合
        #region 根据数据库配置，生成对象数组
        /// <summary>
        /// 根据数据库功能配置，生成对象数组
        /// </summary>
        /// <param name="list"></param>
        /// <param name="devMess"></param>
        public ObservableCollection<ProcessListModel> GetProcesslist(List<FunctionConfiguration> list, DevMess devMess)
        {

            #region 遍历加载工艺设置
            ObservableCollection<ProcessListModel> processes = new ObservableCollection<ProcessListModel>();

            if (list != null && list.Count > 0)
            {
                foreach (var item in list.Where(p => p.IsShown == 1))
                {
                    if (item.FuncPath.ToUpper().Contains("GROUP"))
                    {
                        if (!Enum.TryParse(item.Function, out DevOperate.Enum_Channel_Type channelType))
                            continue;
                        ProcessListModel processList = new ProcessListModel();
                        Thickness margin = new Thickness();

                        // The margin is worked out but not kept; a group for which GetProcessModel
                        // failed is added as null.
                        processList = GetProcessModel(item, devMess, ref margin);
                        processes.Add(processList);
                    }
                }
            }

            return processes;
            #endregion
        }
        #region 根据数据库表，实例化对象
        /// <summary>
        /// Builds the channel panels for one group. Each channel type takes its own channel source
        /// and row count, and a type whose source is missing or empty yields an empty panel list
        /// but still a group. Returns null on any exception.
        /// </summary>
        public ProcessListModel GetProcessModel(FunctionConfiguration function, DevMess devMess, ref Thickness margin)
        {
            try
            {
                ProcessListModel processList = new ProcessListModel() { ShowProcess = function.Content + "功能" };
                ObservableCollection<ProcessModel> processModels = new ObservableCollection<ProcessModel>();
                if (Enum.TryParse(function.Function, out DevOperate.Enum_Channel_Type channelType))
                {
                    switch (channelType)
                    {
                        case Enum_Channel_Type.MIC:
                            if (devMess != null && devMess.MicChannel != null && devMess.MicChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("MIC_LINK", channelType, "MIC入口选择", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.MicChannel, 4);
                            }
                            margin = new Thickness(5, 5, 0, 0);
                            break;
                        case Enum_Channel_Type.ASP:
                            if (devMess != null && devMess.AspChannel != null && devMess.AspChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("ASP_LINK", channelType, "ASP入口选择", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.AspChannel, 4);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.REC:
                            if (devMess != null && devMess.RecChannel != null && devMess.RecChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("REC_LINK", channelType, "传声入口选择", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.RecChannel, 2);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.LIN:
                            if (devMess != null && devMess.LineChannel != null && devMess.LineChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("LIN_LINK", channelType, "ASP入口选择", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.LineChannel, 2);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.QUN:
                            if (devMess != null && devMess.IfbNum != null)
                            {
                                // QUN panels are built from a bare count, so their channels are
                                // numbered 1..IfbNum instead of coming from a channel table.
                                processModels = GreateProcessModel("QUN_LINK", channelType, "补声入口选择", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), (int)devMess.IfbNum, 4);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.VOI:
                            if (devMess != null && devMess.VoiceChannel != null && devMess.VoiceChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("VOI_LINK", channelType, "语音输入", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.VoiceChannel, 4);
                            }
                            margin = new Thickness(5, 5, 5, 0);
                            break;
                        case Enum_Channel_Type.USR:
                            if (devMess != null && devMess.PlayerChannel != null && devMess.PlayerChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("USR_LINK", channelType, "播放入口选择", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.PlayerChannel, 4);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.PHY:
                            if (devMess != null && devMess.Input != null && devMess.Output != null && devMess.Input.QTY > 0 && devMess.Output.QTY > 0)
                            {
                                // The physical panel count is the input and output counts added
                                // together, e.g. 8 inputs and 8 outputs give 16 panels.
                                processModels = GreateProcessModel("PHY_LINK", channelType, "物理输入输出", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), (int)devMess.Input.QTY + (int)devMess.Output.QTY, 2);
                            }
                            margin = new Thickness(5, 5, 0, 0);
                            break;
                        case Enum_Channel_Type.LOP:
                            if (devMess != null && devMess.LightChannel != null && devMess.LightChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("LOP_LINK", channelType, "录播物理输入输出", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.LightChannel, 3);
                            }
                            margin = new Thickness(5, 5, 0, 0);
                            break;
                        case Enum_Channel_Type.NET:
                            if (devMess != null && devMess.NetChannel != null && devMess.NetChannel.Count > 0)
                            {
                                processModels = GreateProcessModel("NET_LINK", channelType, "网络入口出口", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.NetChannel, 5);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.PLA:
                            if (devMess != null && devMess.PaChannel != null && devMess.PaChannel.QTY > 0)
                            {
                                processModels = GreateProcessModel("PLA_LINK", channelType, "PA播音1", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), (int)devMess.PaChannel.QTY, 4);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.PZO:
                            if (devMess != null && devMess.PaChannel != null && devMess.PaChannel.QTY > 0)
                            {
                                // DSP ordering always builds 12 panels, though it is gated on the
                                // PA channel count like PLA.
                                processModels = GreateProcessModel("PZO_LINK", channelType, "DSP排序", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), 12, 4);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;
                        case Enum_Channel_Type.PPA:
                            if (devMess != null && devMess.PP2Channel != null && devMess.PP2Channel.Count > 0)
                            {
                                processModels = GreateProcessModel("PPA_LINK", channelType, "PP2信号输入", MconsoleConfigHelper.Instance.BuildFilePath("InlinePath", function.FuncPath), devMess.PP2Channel, 4);
                            }
                            margin = new Thickness(5, 0, 0, 0);
                            break;                      
                        default:
                            break;
                    }

                }
                processList.ProcessModels = processModels;
                // The language setting only decides which configuration field fills the English
                // label; the Chinese label is always Content.
                switch (ConfigInit.Instance.FuncLang)
                {
                    case FuncLang.English:
                        processList.ProcessEnglish = function.Function;
                        processList.ProcessChinese = function.Content;
                        break;
                    case FuncLang.EnglishAbb:
                        processList.ProcessEnglish = function.Name;
                        processList.ProcessChinese = function.Content;
                        break;
                    default:
                        processList.ProcessChinese = function.Content;
                        processList.ProcessEnglish = function.Name;
                        break;
                }

                return processList;
            }
            catch
            {

            }
            return null;
        }
        #region 生成工艺数据实例
        /// <summary>
        /// 生成工艺数据实例
        /// </summary>
        /// <param name="linkKey">工艺连接键</param>
        /// <param name="channelType">通道枚举</param>
        /// <param name="processName">工艺名称(模块)</param>
        /// <param name="channellist">通道名称</param>
        /// <param name="process_path">代码配置名</param>
        /// <param name="showline">展示行数(一行4个9)</param>
        private ObservableCollection<ProcessModel> GreateProcessModel(string linkKey, DevOperate.Enum_Channel_Type channelType, string processName, string process_path, Dictionary<string, ProChanel_Name_Set> channellist, int showline)
        {
            ObservableCollection<ProcessModel> processModels = new ObservableCollection<ProcessModel>();
            try
            {
                foreach (var item in channellist)
                {
                    // 如果设置了需要屏蔽的通道，则跳过对应的通道
                    if (devSourece.MaskedCh.Contains(item.Value.toChanel))
                        continue;

                    HomeProcess_View model = new HomeProcess_View(process_path);
                    model.SetValue(HomeProcess_View.ChannelTypeProperty, channelType);
                    model.SetValue(HomeProcess_View.KeyProperty, linkKey + "|" + item.Value.toChanel);
                    model.SetValue(HomeProcess_View.ChannelProperty, item.Value);
                    model.SetValue(HomeProcess_View.IsGroupProperty, Tool.GetValueOrDefault<bool>(MconsoleConfigHelper.Instance.SystemConfiguration.IsGroupSort));
                    model.SetValue(HomeProcess_View.IsDeviceChooseProperty, Tool.GetValueOrDefault<bool>(MconsoleConfigHelper.Instance.SystemConfiguration.DeviceChoose));
                    model.Margin = new Thickness(0, -3, 0, 0);
                    model.SetValue(HomeProcess_View.ChannelIndexProperty, item.Value.toChannelFromServer);
                    // A failed mixer track lookup is ignored and the panel is kept without that
                    // list.
                    try
                    {
                        AudioMixerTrackPTList _AudioMixerTrackPTList = devSourece.GetAudioMixerTrackPTList(processName, item.Value.toChanel);
                        model.SetValue(HomeProcess_View._AudioMixerTrackPTListProperty, _AudioMixerTrackPTList);
                    }
                    catch { }
                    // Panel events are only wired when the driver has a preset for this process
                    // name.
                    if (devSourece.onGetPreset(processName) != null)
                    {
                        switch (channelType)
                        {
                            case Enum_Channel_Type.MIC:
                                break;
                            case Enum_Channel_Type.ASP:
                                break;
                            case Enum_Channel_Type.REC:
                                break;
                            case Enum_Channel_Type.LIN:
                                break;
                            case Enum_Channel_Type.QUN:
                                break;
                            case Enum_Channel_Type.VOI:
                                break;
                            case Enum_Channel_Type.USR:
                                break;
                            case Enum_Channel_Type.PHY:
                                model.SetValue(HomeProcess_View.SelectChannelProperty, item.Value.destChannalKey);
                                model.SetValue(HomeProcess_View.RoutingGainPTNameProperty, processName);
                                break;
                            case Enum_Channel_Type.NET:
                                if (processName.Contains("MIC") || processName.Contains("ASP"))
                                {
                                    model.SetValue(HomeProcess_View.RoutingGainPTNameProperty, processName);
                                }
                                break;
                            case Enum_Channel_Type.PLA:
                                model.SetValue(HomeProcess_View.SelectChannelProperty, item.Value.destChannalKey);
                                break;
                            default:
                                break;
                        }
                        //订阅控件发出的预设请求
                        model.ITEMDataContext.TrackPresetChanged += this.OnTrackPresetChanged;
                        model.ITEMDataContext.RpValuesPresetChanged += this.OnRpValuesPresetChanged;
                        model.ITEMDataContext.RpValuesPresetChangedWithPT -= this.OnRpValuesPresetChangedWithPT;
                        model.ITEMDataContext.RpValuesPresetChangedWithPT += this.OnRpValuesPresetChangedWithPT;
                        model.ITEMDataContext.LocalButtonChanged -= this.OnLocalButtonChanged1;
                        model.ITEMDataContext.LocalButtonChanged += this.OnLocalButtonChanged1;
                        model.ITEMDataContext.MuteChannelPreset -= this.OnMuteChannelPreset;
                        model.ITEMDataContext.MuteChannelPreset += this.OnMuteChannelPreset;
                        model.ITEMDataContext.TrackPresetChangedWithPT -= this.OnTrackPresetChangedWithPT;
                        model.ITEMDataContext.TrackPresetChangedWithPT += this.OnTrackPresetChangedWithPT;
                        model.ITEMDataContext.PreExecuteVideoDevice -= this.PreExecuteVideoDevice;
                        model.ITEMDataContext.PreExecuteVideoDevice += this.PreExecuteVideoDevice;
                    }

                    //加载工艺委托
                    if (!medFuncGroup.TryGetValue(linkKey, out Action<List<FunctionConfiguration>, DevMess> action))
                    {
                        medFuncGroup.Add(linkKey, model.GetMethod);
                    }
                    else
                    {
                        medFuncGroup[linkKey] += model.GetMethod;
                        model.SetDevMess(this.CurMess);
                        model.SetDevFunMethod(null, new List<FunctionConfiguration>() { new FunctionConfiguration() { Name = linkKey, SwitchSource = linkKey.ToUpper() } });
                    }
                    model.SetValue(HomeProcess_View.ChannelListProperty, new[] { item.Value.toChanelIndex });
                    // The panel is keyed by channel name; the count and row outputs are not used.
                    processModels.Add(new ProcessModel(model, item.Value.toChanel, "0", out int newcount, out int newshowline));
                }
                return processModels;
            }
            catch
            {
            }
            return processModels;

        }

        /// <summary>
        /// Count-based form for types without a channel table. Keys use i from 0, except QUN which
        /// uses i + 1, while the displayed channel is always i + 1.
        /// </summary>
        private ObservableCollection<ProcessModel> GreateProcessModel(string linkKey, DevOperate.Enum_Channel_Type channelType, string processName, string process_path, int count, int showline)
        {
            ObservableCollection<ProcessModel> processModels = new ObservableCollection<ProcessModel>();
            try
            {
                for (int i = 0; i < count; i++)
                {
                    HomeProcess_View model = new HomeProcess_View(process_path);
                    model.SetValue(HomeProcess_View.ChannelTypeProperty, channelType);
                    model.SetValue(HomeProcess_View.KeyProperty, linkKey + "|" + i);
                    if (channelType == Enum_Channel_Type.QUN)
                    {
                        model.SetValue(HomeProcess_View.KeyProperty, linkKey + "|" + (i + 1));
                    }
                    model.SetValue(HomeProcess_View.ChannelProperty, new ProChanel_Name_Set((i + 1).ToString(), null, (i + 1).ToString(), null));
                    if (devSourece.onGetPreset(processName) != null)
                    {
                        switch (channelType)
                        {
                            case Enum_Channel_Type.MIC: break;
                            case Enum_Channel_Type.ASP: break;
                            case Enum_Channel_Type.REC: break;
                            case Enum_Channel_Type.LIN: break;
                            case Enum_Channel_Type.QUN:
                                break;
                            case Enum_Channel_Type.VOI: break;
                            case Enum_Channel_Type.USR: break;
                            case Enum_Channel_Type.PHY: model.SetValue(HomeProcess_View.RoutingGainPTNameProperty, processName); break;
                            case Enum_Channel_Type.LOP: break;
                            case Enum_Channel_Type.NET:
                                if (processName.Contains("MIC") || processName.Contains("ASP"))
                                {
                                    model.SetValue(HomeProcess_View.RoutingGainPTNameProperty, processName);
                                }
                                else if (processName.Contains("OUTAUDIO"))
                                {
                                    // Only the first two OUTAUDIO network panels get a selected
                                    // channel, numbered 1 and 2.
                                    if (i >= 0 && i <= 1)
                                    {
                                        model.SetValue(HomeProcess_View.SelectChannelProperty, i + 1);
                                    }
                                }
                                break;
                            case Enum_Channel_Type.PLA: break;
                            case Enum_Channel_Type.PP2: model.SetValue(HomeProcess_View.SelectChannelProperty, i); break;
                            default: break;
                        }
                        model.ITEMDataContext.TrackPresetChanged += this.OnTrackPresetChanged;
                        model.ITEMDataContext.RpValuesPresetChanged += this.OnRpValuesPresetChanged;
                        model.ITEMDataContext.RpValuesPresetChangedWithPT -= this.OnRpValuesPresetChangedWithPT;
                        model.ITEMDataContext.RpValuesPresetChangedWithPT += this.OnRpValuesPresetChangedWithPT;
                    }
                    // Unlike the table-based form, nothing is registered when the key is missing,
                    // so these panels only attach to a delegate that already exists.
                    if (!medFuncGroup.TryGetValue(linkKey, out Action<List<FunctionConfiguration>, DevMess> action))
                    {
                    }
                    else
                    {
                        medFuncGroup[linkKey] += model.GetMethod;
                        model.SetDevMess(this.CurMess);
                        model.SetDevFunMethod(null, new List<FunctionConfiguration>() { new FunctionConfiguration() { Name = linkKey } });
                    }
                    processModels.Add(new ProcessModel(model, i + 1, "0", out int newcount, out int newshowline));
                }
                return processModels;
            }
            catch
            {
            }
            return processModels;
        }
        #endregion
        #endregion
        #region 生成工艺
        /// <summary>
        /// Builds the view for one function bar: a hidden horizontal list of its process panels
        /// plus a message viewer. Returns null if any resource lookup or setup throws.
        /// </summary>
        public FunctionViewModel CreateFunctionalModel(FunctionModel funMode)
        {
            try
            {

                #region 生成代码块
                StackPanel sp = new StackPanel(); ;
                ListView lv = new ListView()
                {
                    Height = 64,
                    Margin = new Thickness(0),
                    Style = FindResource("CommonListView") as Style,
                    FocusVisualStyle = null,
                    ItemsPanel = FindResource("ProssPanelTemplet") as ItemsPanelTemplate,
                    Visibility = Visibility.Collapsed,
                    IsTabStop = false
                };

                var Bd_DataTemplete = new DataTemplate(typeof(ProcessModel));
                var Bd_content = new FrameworkElementFactory(typeof(ProcessModel));
                Bd_content.SetValue(UserControl.ContentTemplateProperty, FindResource("Btn_pross") as DataTemplate);
                Bd_DataTemplete.VisualTree = Bd_content;

                lv.ItemTemplate = Bd_DataTemplete;
                sp.Children.Add(lv);
                HomeMsgViewer view = new HomeMsgViewer();
                CustomFun.RegionCastTo<HomeMsgViewer, HomeMsgViewer>(view);
                view.SetValue(DockPanel.DockProperty, Dock.Bottom);
                view.SetValue(HomeMsgViewer.SimpleModelProperty, true);

                #endregion

                #region 生成模式类
                FunctionViewModel viewmodel = new FunctionViewModel() { Referent = sp, ViewModels = funMode.ProModels.Select(p => p.model).ToList(), DataCount = funMode.ProModels.Count() };
                // LOOP sources get no item source, so their list stays empty while the model still
                // counts their panels.
                if (funMode.SwitchSource != SwitchSource.LOOP) lv.ItemsSource = funMode.ProModels;

                #region view视图改变
                // The list has no visual tree yet at this point, so the scroll viewer can be null,
                // and that case is skipped.
                ScrollViewer scrollViewer = FindVisualChild<ScrollViewer>(lv);            //重置滑动条
                if (scrollViewer != null) scrollViewer.ScrollToLeftEnd();
                var viewList = viewmodel.ViewModels;
                if (viewList != null && viewList.Count > 0)
                {
                    foreach (var itm in viewList)
                    {
                        var processType = itm as IProcessState;
                        if (processType != null)
                        {
                            // Every panel is first told it is selected.
                            processType.ClickSelectionChanged?.Invoke(true);
                        }
                    }
                }
                #endregion

                viewmodel.DataCount = funMode.ProModels.Count();
                //绑定按钮事件
                if (viewmodel.Button != null)
                {
                    viewmodel.Button.IsSelectedChanged -= this.IsSelectedChanged;
                    viewmodel.Button.IsSelectedChanged += this.IsSelectedChanged;
                }
                #endregion
                return viewmodel;
            }
            catch (Exception)
            {
                return null;
            }

        }
        #endregion
        #region 底部按钮代码块


        #endregion


        #region 执行命令


        //二级回调
        private void IsSelectedChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var btn = sender as FunButton;
            if (btn != null && FunctionList != null)
            {
                SelectCommand.Execute(FunctionList.FirstOrDefault(x => x.Button.tag == btn.tag));
            }
        }
        /// <summary>
        /// Routes a bar selection. With one already selected, that one is unselected after the new
        /// one is shown or refused; a bar with no panels is refused, and when no bar has panels the
        /// screen goes back to its default state.
        /// </summary>
        private void ExecuteSelectComand(FunctionViewModel btnmodel)
        {
            //当视图变更
            if (this.FunctionList == null || btnmodel == null) return;
            var select = this.FunctionList.FirstOrDefault(p => p.Button.IsSelected == true) ?? null;

            if (select != null)
            {
                if (select.DataCount > 0 || select == btnmodel)
                {
                    if (select == btnmodel && select.ViewModel != null)
                    {
                        ALFunBtnSelectAction(btnmodel);
                    }
                    else
                    {
                        FunBtnSelectAction(btnmodel);
                    }

                }
                else if (FunctionList.FirstOrDefault(p => p.DataCount > 0) == null)
                {
                    ALFunBtnSelectAction(null);
                }
                else
                {
                    btnmodel.Button.IsSelected = false;
                }
                select.Button.IsSelected = false;
            }
            else if (btnmodel != null && btnmodel.DataCount > 0)
            {
                //当功能条第一个出发出来的时候，如果第一个功能条为空执行清理
                if (FunctionList != null && FunctionList.ElementAt(0) == btnmodel)
                {
                    ALFunBtnSelectAction(null);
                }
                FunBtnSelectAction(btnmodel);
            }
            else if (btnmodel != null && btnmodel.DataCount == 0)
            {
                btnmodel.Button.IsSelected = false;

            }
        }

        /// <summary>
        /// Returns to the default screen with no bar open: every panel is deselected and the
        /// designer and AMP areas come back.
        /// </summary>
        private void ALFunBtnSelectAction(FunctionViewModel btnmodel)
        {
            if (devSourece.onSwitchFCount() != null && curDevRel != null && FunctionList != null)
            {
                // CurFunCount becomes 1 while the panel area is visible and 100 otherwise.
                curDevRel.CurFunCount = ViewScrollViewer.Visibility == Visibility.Visible ? 1 : 100;
            }

            #region 当前显示面板隐藏
            var viewmodels = FunctionList?.Where(p => p.ViewModels != null)?.SelectMany(p => p.ViewModels);
            if (viewmodels != null && viewmodels.ToList().Count > 0)
            {
                foreach (var WPF in viewmodels)
                {
                    var processType = WPF as IProcessState;
                    if (processType != null)
                    {
                        processType.ClickSelectionChanged?.Invoke(false);
                    }
                }
            }
            #endregion
            #region 界面清理
            {
                ALFunExecute(btnmodel);// 根据当前配置的状态刷新当前的功能条
                FirDesignerShow = true;
                AMPViewVisibility = true;
                AMPBtnVisibility = true;
                // BtnScrollViewer must be set before this runs or it throws.
                BtnScrollViewer.SetValue(Grid.RowSpanProperty, 2);
            }
            #endregion
        }
        /// <summary>
        /// Opens the chosen bar. CurFunCount becomes 100 plus the numeric tag, so the tag must
        /// parse as an integer or int.Parse throws.
        /// </summary>
        private void FunBtnSelectAction(FunctionViewModel btnmodel)
        {
            if (devSourece.onSwitchFCount() != null && curDevRel != null)
            {
                curDevRel.CurFunCount = 100 + int.Parse(btnmodel.Button.tag.ToString());
            }
            #region 设置当前按钮可见
            {
                ViewScrollViewer.Visibility = Visibility.Collapsed;
                ViewScrollViewer.DataContext = null;
                // Content is cleared before the new panel is set so the old one is detached first.
                ViewScrollViewer.Content = null;
                ViewScrollViewer.Content = btnmodel.Referent;
                ViewScrollViewer.Visibility = Visibility.Visible;
                View = btnmodel;
                ViewScrollViewer.SetValue(Grid.RowSpanProperty, 1);
                // The data context is cleared and then set again so bindings pick up the new model
                // even when it is the same object.
                btnmodel.Referent.SetValue(StackPanel.DataContextProperty, null);
                btnmodel.Referent.DataContext = btnmodel;
            }
            #endregion
            #region 当前显示面板显示
            var viewmodels = FunctionList?.Where(p => p.ViewModels != null)?.SelectMany(p => p.ViewModels);
            if (viewmodels != null && viewmodels.ToList().Count > 0)
            {
                foreach (var WPF in viewmodels)
                {
                    var processType = WPF as IProcessState;
                    if (processType != null)
                    {
                        processType.ClickSelectionChanged?.Invoke(WPF == btnmodel.ViewModel);
                    }
                }
            }
            #endregion
            #region 界面和状态刷新
            {
                BtnScrollViewer.SetValue(Grid.RowSpanProperty, 1);
                AMPViewVisibility = false;
                AMPBtnVisibility = false;
                FirDesignerShow = false;
                //界面刷新
                if (View != null&& View.DataCount > 0)
                {
                    var childs = ViewScrollViewer.FindChildren<HomeProcess_View>();
                    // The lock state is only filled for the first panel, and only when the tag
                    // names a channel type and that lock is still unset.
                    if (Enum.TryParse(View.Button.tag.ToUpper(), out Enum_Channel_Type channelType))
                    {
                        if (childs.ToList().FirstOrDefault() is HomeProcess_View home)
                        {
                            if (home.DataContext is BaseModel baseModel && baseModel.LockEnable == null)
                            {
                                baseModel.LockEnable = GetLockState(channelType);
                            }
                        }
                    }
                    foreach (var itm in childs)
                    {
                        itm.UpdateState();
                    }
                                 
                }
                // The null check comes after Button.tag has already been read from btnmodel.
                if (string.IsNullOrEmpty(btnmodel.Button.tag))
                {
                    btnmodel?.DoRefresh();
                }
            }
            #endregion
        }

        #endregion
        #region 发送锁方法
        /// <summary>
        /// 获取锁方法
        /// </summary>
        /// <param name="ChannelType"></param>
        /// <returns></returns>
        private bool GetLockState(Enum_Channel_Type ChannelType)
        {
            return true;
        }

        #region 界面最小化
        /// <summary>
        /// Hides or shows the function area. The panel area stays enabled while the area is shown
        /// or the screen is not maximised; on an error it is simply enabled.
        /// </summary>
        private void Close_Method(Prism.Common.ParametersBase parameter)
        {
            try
            {
                this.FunctionViewVisibility = !this.FunctionViewVisibility;
                this.ViewScrollViewer.IsEnabled = this.FunctionViewVisibility || !IsMax;
            }
            catch (Exception ex)
            {
                if (Mediator != null)
                    Mediator.ExecuteMessage(this.Name, "切换显示出错！", 0, 0);
                this.ViewScrollViewer.IsEnabled = true;
            }
        }


        private void Maximize_Method(Prism.Common.ParametersBase parameter)
        {
            // The height switches between 0 and 32 together with IsMax.
            this.ViewHeigth = this.ViewHeigth == 0 ? 32 : 0;
            this.IsMax = !this.IsMax;
            this.ViewScrollViewer.IsEnabled = this.FunctionViewVisibility || !IsMax;
        }
        #endregion

        private bool GetSpkLockState(Enum_Channel_Type ChannelType, string Name)
        {
            return true;
        }

        private void OnDeviceChangedMethod(string proId)
        {

        }
        #endregion

        /// <summary>
        /// 创建预设的步骤
        /// </summary>
        private void GreateFlowPath()
        {
            // Reads the preset steps from the voice configuration file into PresetList, keyed by
            // preset name. Only entry "1" is used, and presets without steps are skipped.
            try
            {
                var xmlPath = $"{MconsoleConfigHelper.Instance.RootPath}\\Configurations\\VoiceInteractive\\VoiceConfiguration.xml";
                vh = new DataHelper();
                // With no file the helper stays empty and no presets are added.
                if (System.IO.File.Exists(xmlPath))
                    vh.FindFile(xmlPath);
                var pre_dev = vh.FindByName("1");
                if (pre_dev != null && pre_dev.preset != null && devSourece != null)
                {
                    foreach (var item in pre_dev.preset)
                    {
                        if (item.param != null && item.param.Count > 0)
                        {
                            // Dictionary.Add throws on a repeated name; the catch then stops
                            // loading the remaining presets.
                            this.CurDevRel.PresetList.Add(item.Name, item);
                        }
                    }
                }
            }
            catch
            {

            }
        }
        #endregion
        /// <summary>
        /// 在系统加载默认配置文件完成后，初始化按钮的设置
        /// </summary>
        private void InitFuncSetting()
        {
            "Common.Func_SettingInit".DispatchCall();
        }
        #region 界面初始化
        /// <summary>
        /// Meeting mode is on only if some panel is an IMeet; with no panels it is off.
        /// </summary>
        private void InitMeetin()
        {
            //判断是会议行业还是Vico行业
            var vicos = FunctionList?.Where(p => p.ViewModels != null).SelectMany(p => p.ViewModels);
            if (vicos != null && vicos.ToList().Count > 0)
                EnableMeeting = vicos.ToList().Count(p => p is IMeet) > 0;
            else
            {
                EnableMeeting = false;
            }
            ///下面准备切换
            {
                HomeSwitch(EnableMeeting ? "Meeting" : "Normal");
            }
        }
        private void InitDSP()
        {
            try
            {
                ConfigInit.InitDSPChannel(devSourece);
            }
            catch { }

        }
        private void HomeSwitch(string name)
        {
            // The switch action is resolved from the container by name, "Meeting" or "Normal".
            var cache = Prism.Ioc.ContainerLocator.Container.Resolve<Func<string, HomeSwitch_Action>>()(name);
            cache.OnAction(this);
        }

        #endregion


        /// <summary>
        /// 处理阻塞会掉方法
        /// </summary>
        private void LoadingFileSouce()
        {
            //检查是否强制设置IP
            int res = -1; bool ispreform = false;
            if (devSourece is IDeviceOfTelnet telnet)
            {
                ispreform = telnet.IsForceUpdateIPPort;
            }
            if (isCreate == true)
            {
                Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    if (FunctionList != null && FunctionList.Count > 0)
                    {
                        FunctionList.ToList().ForEach(cc => cc.ViewModel = null);
                        // Searches from the last bar backwards and selects the first one not
                        // hidden by the system settings.
                        for (int i = FunctionList.Count - 1; i >= 0; i--)
                        {



                            if (FunctionList[i].Button.tag.ToUpper() == "WINDOW" && Tool.GetValueOrDefault<int>(MconsoleConfigHelper.Instance.SystemConfiguration.HideWindowProcess) == 1)
                                continue;
                            if (FunctionList[i].Button.tag.ToUpper() == "STANDBY" && Tool.GetValueOrDefault<int>(MconsoleConfigHelper.Instance.SystemConfiguration.HideBackupProcess) == 1)
                                continue;
                            if (FunctionList[i].Button.tag.ToUpper() == "FUNTION" && Tool.GetValueOrDefault<int>(MconsoleConfigHelper.Instance.SystemConfiguration.HideTurnKey) == 1)
                                continue;

                            SelectCommand.Execute(FunctionList[i]);
                            break;
                        }
                        // If no bar ended up with a view, the screen is reset to its default.
                        if (FunctionList.All(c => c.ViewModel == null))
                        {
                            ALFunBtnSelectAction(null);
                        }
                    }
                });
                if (devSourece != null && curDevRel != null && curMess != null)
                {
                    ///打开预设开关
                    devSourece.SwitchPreset("HOME_INIT");
                    devSourece.SyncMute = curMess.SyncMic;//静音
                    bool retry = false;
                    do
                    {
                        // A forced IP update with a preset index skips rereading the init data,
                        // but only on the first pass; a retry always rereads it.
                        if (!retry && curMess.FromPreset >= 0 && ispreform)
                        {
                            res = devSourece.Init(curMess, curMess.PresetToIndex, out IEnumerable<INFO_GUID> _source);
                        }
                        else
                        {
                            curMess = devSourece.GetInit;

                            res = this.devSourece.Init(curMess, curMess.PresetToIndex, out IEnumerable<INFO_GUID> source);
                            if (source != null)
                            {
                                DevInfo info = new DevInfo();
                                info.CommonFields = source.ToList();
                            }
                        }
                        if (res >= 0)
                        {
                            "All".DispatchCallRelation();
                        }
                        //then update
                        curDevRel.State = res;
                        curDevRel.RefreshParam = true;
                        curDevRel.LoadedViewCount = curDevRel.LoadedView;
                        //then Execute Preset
                        this.DevExecutePreset(this.CurMess.PresetToIndex, "COMMON");
                        //关闭预设开关
                        devSourece.SwitchPreset("DEFAULT");
                        retry = false;
                        // A negative result asks the user whether to retry; declining ends the
                        // loop with the failure state still stored.
                        if (res < 0)
                        {
                            if (DialogHelper.Instance.ShowMessage($"无法与设备[{devSourece.Name}]建立通讯，请问是否重新尝试?", curDevRel.DeviceType, false))
                            {
                                retry = true;
                            }
                        }
                    } while (retry);
                }
                // Clearing isCreate here means a later call skips the selection and init part.
                isCreate = false;
            }

            try
            {
                ///初始化函数组
                if (funcGroup == null || funcGroup.Count < 0)
                {
                    Task.Run(() =>
                    {
                        Thread.Sleep(300);
                        devSourece.ReStart();
                        LogUtils.Info(LogType.InitialLog, $"LOAD->  JSON:开始加载");
                        Mconsole.Modules.LoadingFileConfigHelper.Instance.LoadFromFile(devSourece.Model, devSourece.Version);
                        LogUtils.Info(LogType.InitialLog, $"LOAD->  JSON:加载成功");
                        InitFuncSetting();
                        Dispatcher.CurrentDispatcher.Invoke(() =>
                        {
                            if (curDevRel != null)
                            {
                                curDevRel.LoadedViewCount = curDevRel.LoadedView;
                            }
                        });
                    });
                    return;
                }
                //执行函数组委托
                foreach (var func in funcGroup)
                {
                    if (func.Key != null)
                    {
                        // Each group delegate gets its configuration list and fresh init data from
                        // the driver.
                        func.Key(func.Value, devSourece.GetInit);
                    }
                }
                devSourece.ReStart();

                //从缓存中获取
                Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    if (curDevRel != null)
                    {
                        curDevRel.LoadedViewCount = curDevRel.LoadedView;
                    }
                    // ProcessList must be set here, since a null list throws inside the dispatcher
                    // call.
                    foreach (var item in ProcessList)
                    {
                        foreach (var process in item.ProcessModels)
                        {
                            process.model.UpdateViewHomePage();
                        }
                    }

                });
            }
            catch (Exception ex)
            {
                LogUtils.Error(LogType.InitialLog, $"LOAD->  配置：加载主页面类配置信息发生错误：{ex.Message}");
            }
        }
        #endregion
        #endregion
        #endregion
        #region 等业务逻辑组合
        private bool DeviceFilter(DeviceModel x) => false;

        private bool IndexFilter(int index) => false;

        /// <summary>
        /// The authorization prompt runs on a pool thread through BeginInvoke, so it does not block
        /// the caller, and errors are swallowed.
        /// </summary>
        private void ShowAuthorizationPrompt() => new Action(delegate ()
        {
            try
            {
                if (MconsoleConfigHelper.Instance.GetObject("ShowFunction") is SystemFunctionConfiguration systemFunction)
                {
                    if (systemFunction.PromptMessage != 0)
                        DialogHelper.Instance.ShowMessage("未限制当前设备软件授权!\r\n请联系研发", DialogType.DeviceFactory, false, DialogModel.Word);
                }
            }
            catch
            {

            }
        }).BeginInvoke(null, null);

        private void EmptyCallback()
        {
        }

        /// <summary>
        /// Reloads the file layout on a pool thread without waiting for it to finish.
        /// </summary>
        private void ReloadFileConfig() => new Action(delegate ()
        {
            Mconsole.Modules.LoadingFileConfigHelper.Instance.LoadFromFile(devSourece.Model, devSourece.Version);
        }).BeginInvoke(null, null);
        #endregion
    }
}
