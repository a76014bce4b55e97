using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Mconsole.Commom.Models.Database;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Regions;
using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Commom.ConfigHelper;
using Calvonia.Modules.Models;
using Calvonia.Modules.Models.Home;
using Mconsole.Commom.Models.Mediator;
using Mconsole.Services;
using Mconsole.Modules.Fun;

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

        /// <summary>
        /// The bar and tile commands of the home screen.
        /// </summary>
        public HomeViewModel()
        {
            SelectCommand = new DelegateCommand<FunctionViewModel>(ExecuteSelectComand);
            FuncCommand = new DelegateCommand<string>(Func_Click);
        }

        /// <summary>
        /// The device menu navigates here with the selected device ("DeviceInfo"); its record and
        /// message are kept under its GUID (CSysMess) and the screen is built for it.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (!navigationContext.Parameters.TryGetValue("DeviceInfo", out DeviceMenuModel device) || device?.DevRelated == null) return;
            string guid = device.DevRelated.guid ?? (device.DevRelated.guid = device.Guid);
            CSysMess.GuidAndDevRel[guid] = device.DevRelated;
            if (device.DevMess != null) CSysMess.GuidAndMess[guid] = device.DevMess;
            CreateData(guid);
        }

        #region 事件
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
                return CSysMess.CurMess;
            }
        }
        public DevRelatedInfo CurDevRel
        {
            get
            {
                return CSysMess.CurDevRel;
            }
        }
        public Control MaxView { get; set; }
        public Control MinView { get; set; }
        public Control Meeting { get; set; }
        private FunctionViewModel _view;
        /// <summary>The bar picked; its panel shows below the tiles.</summary>
        public FunctionViewModel View { get => _view; set => SetProperty(ref _view, value); }
        public bool IsMax { get; set; } = true;
        public bool EnableMeeting { get; set; } = true;
        public double ViewHeigth { get; set; }
        public bool FunctionViewVisibility { get; set; } = true;
        /// <summary>
        /// 功能条代码实例
        /// </summary>
        public ObservableCollection<FunctionViewModel> FunctionList { get => _functionList; set => SetProperty(ref _functionList, value); }
        private ObservableCollection<FunctionViewModel> _functionList;
        /// <summary>
        /// 工艺代码实例
        /// </summary>
        public ObservableCollection<ProcessListModel> ProcessList { get => _processList; set => SetProperty(ref _processList, value); }
        private ObservableCollection<ProcessListModel> _processList;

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
        /// Selects the function bar whose key equals key; does nothing when the list is
        /// empty, the key is unknown or that bar is already the current view.
        /// </summary>
        public void Func_Click(string key)
        {
            if (FunctionList == null || FunctionList.Count <= 0) return;
            var btnmodel = FunctionList.FirstOrDefault(p => p.Key == key);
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
        /// Builds the main screen for one device: makes it the current device (CSysMess.CurMess and
        /// CurDevRel, which the panels read), then builds its function bars and process tiles
        /// from the function rows stored for its type (its proid) and selects a bar. A blank or
        /// unknown id leaves everything as it is.
        /// </summary>
        public void CreateData(string deviceID)
        {
            try
            {
                LoggerHelper.Info($"CreateData->  开始加载主页面设备配置信息:{deviceID}");
                if (!string.IsNullOrWhiteSpace(deviceID))
                {
                    #region 初始化类对象
                    //获取设备
                    var device = CSysMess.GetDevRelatedInfoForGUID(deviceID);
                    if (device != null)
                    {
                        CSysMess.CurDevRel = device;
                        // The device's blocks, one per module row of its type, are added to its message.
                        CSysMess.CurMess = CSysMess.GuidAndMess[deviceID] = DevHelper.InlitDevMess(device, CSysMess.GetMessForGUID(deviceID) ?? new DevMess());
                        //设备版型标准衔接
                        ConfigInit.Model = (int)device.proid;
                        List<FunctionConfiguration> functionConfigurations, processConfigurations;
                        //从数据库中加载功能结构
                        functionConfigurations = MconsoleConfigHelper.Instance.GetDeviceFunctions(ConfigInit.Model).ToList();
                        processConfigurations = MconsoleConfigHelper.Instance.GetDeviceProcesss(ConfigInit.Model).ToList();
                        LoggerHelper.Info($"CreateData->  开始加载主页面设备 {device.devname} 功能条配置信息");
                        // Function groups are built before process groups; both are given the
                        // device's message.
                        this.GreateFuncGroup(functionConfigurations, CurMess);
                        // The channel of each tile (its PanelKey), in tile order: a bar's panel opens on the first of its type.
                        Global.keylist = processConfigurations.SelectMany(row => Enumerable.Range(1, row.Process_count).Select(n => row.process_name + n)).ToList();
                        this.GreateMedFunGroup(processConfigurations, CurMess);
                        // Searches from the last bar backwards and selects the first one.
                        if (FunctionList.Count > 0)
                            SelectCommand.Execute(FunctionList[FunctionList.Count - 1]);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the screen keeps whatever state was built before the
                // failure.
                LoggerHelper.Error("LOAD->  配置：加载主页面类配置信息发生错误:", ex);
            }

        }
        #endregion
        #region 生成
        /// <summary>配置功能组: the device's function bars.</summary>
        private void GreateFuncGroup(List<FunctionConfiguration> list, DevMess devMess)
        {
            FunctionList = GetFunlist(list);
        }

        /// <summary>配置工艺组: the device's rows of process tiles.</summary>
        private void GreateMedFunGroup(List<FunctionConfiguration> list, DevMess devMess)
        {
            ProcessList = GetProcesslist(list, devMess);
        }
        #region 单功能条功能信息集合
        #region 根据数据库配置，生成data数据对象
        /// <summary>
        /// 根据功能配置信息，生成对象实例
        /// </summary>
        /// <param name="Functionlist"></param>
        public ObservableCollection<FunctionViewModel> GetFunlist(List<FunctionConfiguration> Functionlist)
        {
            //定义变量
            ObservableCollection<FunctionViewModel> model = new ObservableCollection<FunctionViewModel>();
            //通过循环初始化键值，描述名、显示颜色、通道类别
            foreach (FunctionConfiguration func in Functionlist)
            {
                Enum.TryParse(func.process_name, out Enum_Channel_Type channelType);
                model.Add(new FunctionViewModel { Key = func.function_code, Code = func.function_code, BtnContent = func.function_name, ColorType = func.title_color, ChannelType = channelType, ViewName = func.view_path });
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
                foreach (var item in list)
                {
                    if (!Enum.TryParse(item.process_name, out Enum_Channel_Type channelType))
                        continue;
                    processes.Add(GetProcessModel(item, devMess));
                }
            }

            return processes;
            #endregion
        }
        #region 根据数据库表，实例化对象
        /// <summary>
        /// Builds the tile row of one process row: Process_count tiles of its view (view_path), one
        /// per channel of its channel type (process_name).
        /// </summary>
        public ProcessListModel GetProcessModel(FunctionConfiguration function, DevMess devMess)
        {
            return new ProcessListModel() { ModuleList = GreateProcessModel(function, devMess) };
        }
        #region 生成工艺数据实例
        /// <summary>
        /// 生成工艺数据实例: tile i (channel i + 1) of the row gets the row's code, its channel
        /// type, and the device's work mode of that channel (a tile without one opens no panel).
        /// Keys are link_Key|channel, so a tile is found under its bar.
        /// </summary>
        public ObservableCollection<ProcessModel> GreateProcessModel(FunctionConfiguration function, DevMess devMess)
        {
            ObservableCollection<ProcessModel> processModels = new ObservableCollection<ProcessModel>();
            Enum.TryParse(function.process_name, out Enum_Channel_Type channelType);
            Type type = GetType().Assembly.GetType(GetType().Namespace + "." + function.view_path + "Model");
            if (type == null) return processModels;
            for (int i = 0; i < function.Process_count; i++)
            {
                string channel = (i + 1).ToString();
                var model = (ProcessViewModelBase)Activator.CreateInstance(type);
                ProWorkMode mode = null;
                devMess?.WorkModeList?.TryGetValue(channel, out mode);
                model.WorkModeJob = new WorkModeModel(mode ?? new ProWorkMode(), channel);
                // The tile was built without its channel; it reads its blocks once pointed at it.
                model.ReInit(function.function_code, channel, channelType);
                processModels.Add(new ProcessModel { Key = function.link_Key + "|" + channel, IsShow = true, ViewModel = model, ViewName = function.view_path });
            }
            return processModels;
        }
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion

        #region 执行命令
        /// <summary>
        /// Routes a bar selection: the bar selected before is unselected, the new one shown, and
        /// the screen's lock follows the preset lock of its channel type.
        /// </summary>
        private void ExecuteSelectComand(FunctionViewModel btnmodel)
        {
            //当视图变更
            if (this.FunctionList == null || btnmodel == null) return;
            var select = this.FunctionList.FirstOrDefault(p => p.BtnIsSelect == true) ?? null;
            if (select != null) select.BtnIsSelect = false;
            btnmodel.BtnIsSelect = true;
            View = btnmodel;
            Lock = GetLockState(btnmodel.ChannelType);
            FunctionViewScrollMoveMethod(btnmodel);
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
            return PresetLockHelper.GetLockState(CurMess, ChannelType);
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
            catch (Exception)
            {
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
        #endregion
    }
}
