/*
 * Builds and maintains the amplifier limit rows (ProAMPLimitModel) shown for one device and keeps
 * entered voltage and current within the device's limits. CreateData picks a row layout by
 * OBJ_TYPE and fills sensitivity, output-mode and work-mode rows from the IAMPOperate parameter
 * list; InitLimitValue then derives per-mode maximum voltage dictionaries from the low-sensitivity
 * row. On a value change Funciton_Action picks one of those dictionaries by work mode and clamps
 * the first row's voltage and current views, or hands the change to each row's ParamAction. A
 * preset change, or the device's limit list arriving, rebuilds everything through
 * PresetLockParam_LockObjectChanged.
 */
using DevOperate;
using DevOperate.MessageDefine;
using Mconsole.Commom;
using Mconsole.Commom.Interface;
using Mconsole.Modules.Models.FunctionModule.AMP;
using Mconsole.Modules.ViewModels.FunctionModule.AMP;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Mconsole.Controls.Crl.SelectButton;
using AppHelper;
using Prism.Mvvm;
using Prism.Events;
using Prism.Commands;
using Prism.Ioc;

namespace Mconsole.Modules.ViewModels
{
    public partial class AMPLimitViewModel : AMPBaseModel
    {
        #region 字段
        /// <summary>
        /// Supplies the parameter list the rows are built from and the preset whose
        /// LockObjectChanged event triggers a rebuild; Dispose locks that preset.
        /// </summary>
        private IAMPOperate _AMPOperate;
        private ObservableCollection<ProAMPLimitModel> _AMPLimitList;
        private float _VoltageMaxValue;
        private float _VoltageMinValue;
        private float _ElectricCurrentMinValue;
        private float _PowerMinValue;
        private float _Step;
        /// <summary>
        /// Copy of DevGuid taken in CreateData, used by the sensitivity and value-change handlers.
        /// </summary>
        private string _devGuid;
        /// <summary>
        /// Points at one of the three dictionaries below, chosen by work mode in Funciton_Action;
        /// it is not a copy, so Remove or Clear through it changes that dictionary until
        /// InitLimitValue refills it.
        /// </summary>
        private Dictionary<string, float> _maxU;
        /// <summary>
        /// Maximum voltage per key, "V" plus "V1" and "V2" for types 22, 17 and 101, used in
        /// general and ground mode and filled from channel 1's limit.
        /// </summary>
        public Dictionary<string, float> _maxU_fixedV;
        /// <summary>
        /// Same keys for the combined bridge and ground mode, filled from channel 2's limit.
        /// </summary>
        public Dictionary<string, float> _maxU_Bri;
        /// <summary>
        /// Same keys for bridge mode, filled from channel 1's limit.
        /// </summary>
        public Dictionary<string, float> _maxU_Bri_fixedV;
        #endregion

        #region 构造
        /// <summary>
        /// ReadAMPLimits is skipped when the service instance is null, leaving only this first
        /// build.
        /// </summary>
        public AMPLimitViewModel(IAMPOperate ampOperate) : base()
        {
            _AMPOperate = ampOperate;
            // The base built nothing without the service; the rows are built again when the device's mode list comes.
            CreateData();
            Mconsole.Services.DevOperateRelevantMethod.Instance?.ReadAMPLimits(CurDevRel, CurMess, PresetLockParam_LockObjectChanged);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 功放参数列表
        /// </summary>
        public ObservableCollection<ProAMPLimitModel> AMPLimitList
        {
            get { return _AMPLimitList; }
            set { SetProperty(ref _AMPLimitList, value); }
        }

        private bool _AMPVisibility;
        /// <summary>
        /// 功放限值显示状态 Visibility
        /// </summary>
        public bool AMPVisibility
        {
            get { return _AMPVisibility; }
            set { SetProperty(ref _AMPVisibility, value); }
        }

        /// <summary>
        /// 输出模式，显示/隐藏
        /// </summary>
        private bool _AMPOutModeVisibility;
        public bool AMPOutModeVisibility
        {
            get { return _AMPOutModeVisibility; }
            set { _AMPOutModeVisibility = value; }
        }

        private AmpViewVisible _viewVisible;
        public AmpViewVisible ViewVisible
        {
            get { return _viewVisible; }
            set { _viewVisible = value; }
        }

        #endregion

        #region 事件
        /// <summary>
        /// 直接跳转到 Funciton_Action，此方法为枚举存值专用
        /// </summary>
        private DelegateCommand<object> _ValueChangedCommand;
        public DelegateCommand<object> ValueChangedCommand =>
            _ValueChangedCommand ?? (_ValueChangedCommand = new DelegateCommand<object>(ExecuteCommandForType));

        #endregion

        #region 方法
        /// <summary>
        /// 创建数据
        /// </summary>
        protected override void CreateData()
        {
            // CreateData runs again on every preset change, so all dictionaries, rows and toggle
            // states are replaced rather than appended to.
            this._devGuid = this.DevGuid;

            this._maxU_fixedV = new Dictionary<string, float>();
            this._maxU_Bri = new Dictionary<string, float>();
            this._maxU_Bri_fixedV = new Dictionary<string, float>();
            this.AmpMaxDisplayDictionary = new Dictionary<string, float>();
            this.SelectToggleButton = new Dictionary<string, int>();//保存灵敏度切换（高低灵敏度）按钮状态

            this.AMPLimitList = new ObservableCollection<ProAMPLimitModel>();
            this.ViewVisible = new AmpViewVisible();

            var amp = this._AMPOperate;
            // With no parameters loaded the list stays empty, and InitLimitValue and the preset
            // subscription are skipped.
            if(amp?.ParamModelList?.Count > 0)
            {
                List<ParamModel> ParamModelList = amp.ParamModelList;

                var AMP = this._dataProcessor.GetDeviceData<AmpData>(enumSubSystemType.AMP);
                this.IsQuickMute = this._dataProcessor.DeviceInfo.GetFeature(enumDeviceFeature.QuickMute);
                // The chip version of amplifier chip 1 decides the extra ChipMode parameter (D80,
                // D86), the type 55 work-mode row (D82) and leaving that row out for type 17
                // (I80).
                HString verFunc = AMP.GetAmpChipVerFunc(1);
                // Each case adds rows in a fixed order. InitLimitValue takes its limits
                // from the low-sensitivity row, wherever it sits.
                switch (this.OBJ_TYPE)
                {
                    //22
                    case 22:
                        if (ParamModelList.FirstOrDefault(p => p.Name == "WorkModeList") is ParamModel modeM)
                        {
                            var _Workmode = new ProAMPLimitModel(3, "工作模式")
                            {
                                Param = this.ModelParam(modeM),
                            };
                            // Inside this case the type is 22, so the lock control on the
                            // work-mode row is hidden.
                            if (this.OBJ_TYPE != 17 && this.OBJ_TYPE != 101)
                                _Workmode.LockContorlVisibility = false;
                            AMPLimitList.Add(_Workmode);
                        }

                        var _LOgain = new ProAMPLimitModel(2, "低灵敏度")
                        {
                            Param = this.ModelParam(
                            new ParamModel(507, this._dataProcessor) { PostIndex = 0 },
                            new ParamModel(509, this._dataProcessor) { PostIndex = 1 }),
                        };

                        // A gain read as the boxed int -1 is replaced by 100 and written back
                        // through the parameter's Gain; only the -1 side changes, so -1 and 50
                        // become 100 and 50, and the row shows text asking for the gain to be set
                        // again. Equals on the boxed object matches only an int -1, not a double
                        // -1.0.
                        object amp0Gain = this._dataProcessor.GetParamData(508, PostIndex: 0);
                        object amp1Gain = this._dataProcessor.GetParamData(508, PostIndex: 1);
                        if (amp0Gain.Equals(-1) || amp1Gain.Equals(-1))
                        {
                            if (amp0Gain.Equals(-1)) amp0Gain = 100;
                            if (amp1Gain.Equals(-1)) amp1Gain = 100;

                            _LOgain.ErrorInfo = "高灵敏度的增益不能为0，需要再设置一次";
                            IElectricity elec = this._dataProcessor.GetParamData(508, PostIndex: 0);
                            elec.Gain = Convert.ToDouble(amp0Gain);
                            IVoltage volt = this._dataProcessor.GetParamData(508, PostIndex: 1);
                            volt.Gain = Convert.ToDouble(amp1Gain);

                        }

                        if (verFunc == VerFunc.D80 || verFunc == VerFunc.D86)
                        {
                            // D80 and D86 chips also put the ChipMode parameter into the
                            // low-sensitivity row.
                            _LOgain.Param.Add(this.ModelParam(ParamModelList.FirstOrDefault(p => p.Name == "ChipMode")));
                        }

                        AMPLimitList.Add(_LOgain);

                        var _HIgain = new ProAMPLimitModel(2, "高灵敏度")
                        {
                            Param = this.ModelParam(
                            new ParamModel(507, this._dataProcessor) { PostIndex = 0, IsHighSensitivity = true },
                            new ParamModel(509, this._dataProcessor) { PostIndex = 1, IsHighSensitivity = true }
                            ),
                        };

                        _HIgain.LockContorlVisibility = false;
                        // Toggle state 1 marks this row's button; SensitivityChange flips it
                        // between 0 and 1.
                        this.SelectToggleButton.Add(_HIgain.Name, 1);
                        AMPLimitList.Add(_HIgain);

                        //MSR20新增0103需求，peak模式下无法修改灵敏度，sensitivity模式下，无法设置工作模式
                        if (this.DevGuid == "MSR20")
                        {
                            // Parameter 1084 equal to 1 disables both sensitivity rows and enables
                            // the work-mode row; any other value does the reverse. Three rows
                            // means the work-mode row exists and is first.
                            bool enable = this._dataProcessor.GetParamData(1084).Equals(1);
                            _LOgain.IsEnable = !enable;
                            _HIgain.IsEnable = !enable;
                            if(AMPLimitList.Count.Equals(3))
                                AMPLimitList[0].IsEnable = enable;
                        }

                        // Copies the high row's work mode, voltage and current limits from the
                        // mode-list entry its first parameter points at.
                        this.SettinglimetValue(_HIgain);
                        break;

                    //44
                    case 44:
                        ProAMPLimitModel amp44OutMode = new ProAMPLimitModel(4, "输出模式");
                        // Needs two AMP_P parameters, one per output mode, whenever any is found.
                        List<ParamModel> ampPs = ParamModelList.Where(p => p.Name.StartsWith("AMP_P")).ToList();
                        if (ampPs.Count > 0)
                        {
                            //  分成2种模式
                            amp44OutMode.Param = this.ModelParam(ampPs[0], ampPs[1]);
                            AMPLimitList.Add(amp44OutMode);

                            amp44OutMode.IsLockControl = false;
                            amp44OutMode.IsEnable = !this.DeviceEnableLock;

                            // OutMode 0 shows the first output-mode parameter and 1 the second;
                            // any other value hides both.
                            int outIndex = this._dataProcessor.GetParamData("OutMode");
                            amp44OutMode.Param[0].Visibility = outIndex == 0;
                            amp44OutMode.Param[1].Visibility = outIndex == 1;
                        }
                        // The cast applies before the division, so a Range of 75000 gives state 1
                        // and 100000 gives 2.
                        float range = this._dataProcessor.GetParamData("Range");
                        this.SelectToggleButton.Add("limit", (int)range / 50000);

                        break;

                    case 55:
                        // For type 55 only D82 chips get a work-mode row, placed first.
                        if (verFunc == VerFunc.D82)
                        {
                            if (ParamModelList.FirstOrDefault(p => p.Name == "WorkModeList") is ParamModel modeM55)
                            {
                                var _Workmode55 = new ProAMPLimitModel(3, "工作模式")
                                {
                                    Param = this.ModelParam(modeM55),
                                    LockContorlVisibility = false,
                                };
                                AMPLimitList.Add(_Workmode55);
                            }
                        }

                        var _LOgain55 = new ProAMPLimitModel(2, "低灵敏度")
                        {
                            Param = this.ModelParam(
                            new ParamModel(507, this._dataProcessor),
                            new ParamModel(509, this._dataProcessor),
                            new ParamModel(510, this._dataProcessor),
                            new ParamModel(512, this._dataProcessor)
                            ),
                        };
                        AMPLimitList.Add(_LOgain55);

                        var _HIgain55 = new ProAMPLimitModel(2, "高灵敏度")
                        {
                            Param = this.ModelParam(
                            new ParamModel(507, this._dataProcessor) { IsHighSensitivity = true },
                            new ParamModel(509, this._dataProcessor) { IsHighSensitivity = true },
                            new ParamModel(510, this._dataProcessor) { IsHighSensitivity = true },
                            new ParamModel(512, this._dataProcessor) { IsHighSensitivity = true }
                            )
                        };
                        _HIgain55.LockContorlVisibility = false;
                        this.SelectToggleButton.Add(_HIgain55.Name, 2);
                        AMPLimitList.Add(_HIgain55);
                        break;

                    //17,101
                    default:


                        // Default layout, including types 17 and 101: the low row takes the whole
                        // parameter list and the high row only those flagged IsHighSensitivity, so
                        // high-sensitivity parameters appear in both.
                        var _LO_gain = new ProAMPLimitModel(2, "低灵敏度") { Param = this.ModelParam(ParamModelList) };
                        AMPLimitList.Add(_LO_gain);

                        // Only a channel-2 LinearIntHighSensitivity_E4208_00 parameter adds this
                        // extra row, which starts disabled.
                        if (ParamModelList.Where(p => p.Name == "LinearIntHighSensitivity_E4208_00" && p.AMPChannel == 2).FirstOrDefault() is ParamModel pmE4208)
                        {
                            var _Gain2 = new ProAMPLimitModel(2, "高灵敏度 / 反射光")
                            {
                                Param = this.ModelParam(pmE4208),
                                LockContorlVisibility = false,
                                IsEnable = false
                            };
                            this.SelectToggleButton.Add(_Gain2.Name, 1);
                            _LO_gain.BeforeFunc = () => { _Gain2.IsEnable = false; };
                            AMPLimitList.Add(_Gain2);
                        }



                        var _HI_gain = new ProAMPLimitModel(2, "高灵敏度")
                        {
                            Param = this.ModelParam(ParamModelList.Where(p => p.IsHighSensitivity).ToList()),
                            LockContorlVisibility = false,
                            IsEnable = false
                        };
                        this.SelectToggleButton.Add(_HI_gain.Name, 0);
                        AMPLimitList.Add(_HI_gain);

                        // Both branches set the same delegate, which replaces the one assigned for
                        // the E4208 row, so the low row's BeforeFunc disables only the high row.
                        if (this.DevGuid == "MXA310")
                            _LO_gain.BeforeFunc = () => { _HI_gain.IsEnable = false; };
                        else
                            _LO_gain.BeforeFunc = () => { _HI_gain.IsEnable = false; };


                        // The work-mode row comes last here, except for type 17 with an I80 chip,
                        // which gets none; its lock control stays visible only for types 17 and
                        // 101.
                        if (!(OBJ_TYPE == 17 && verFunc == VerFunc.I80))
                            if (ParamModelList.Where(p => p.Name == "WorkModeList").FirstOrDefault() is ParamModel pmwmL)
                            {
                                var _Workmode17 = new ProAMPLimitModel(3, "工作模式")
                                {
                                    Param = this.ModelParam(pmwmL)
                                };
                                if (this.OBJ_TYPE != 17 && this.OBJ_TYPE != 101)
                                    _Workmode17.LockContorlVisibility = false;
                                AMPLimitList.Add(_Workmode17);
                            }

                        break;
                }
                // Runs after all rows exist because it looks up the low-sensitivity row by name.
                this.InitLimitValue();

                // Removing before adding keeps a single handler across repeated CreateData calls.
                amp.PreSet.LockObjectChanged -= this.PresetLockParam_LockObjectChanged;
                amp.PreSet.LockObjectChanged += this.PresetLockParam_LockObjectChanged;

            }

        }

        /// <summary>
        /// 值变化命令
        /// </summary>
        /// <param name="sender"></param>
        public void ExecuteCommandForType(object sender)
        {
            // The command parameter must be an AMPLimitStateModel; the cast throws for any other
            // type.
            Funciton_Action(this.DevGuid, (AMPLimitStateModel)sender);
        }

        #region 事件回调

        /// <summary>
        /// 只创建一个事件，告知UI谁变动了灵敏度
        /// </summary>
        /// <param name="channel"></param>
        private void SensitivityChange(string channel)
        {
            // Any nonzero state becomes 0 and 0 becomes 1, so 2 turns into 0; the channel key must
            // already exist or the indexer throws.
            this.SelectToggleButton[channel] = this.SelectToggleButton[channel] == 0 ? 1 : 0;
            SensitivitySourceUpdateAction(this._devGuid);
        }


        /// <summary>
        /// 灵敏度切换
        /// </summary>
        /// <param name="guid"></param>
        private void SensitivitySourceUpdateAction(string guid)
        {
            if (AMPLimitList is null || AMPLimitList.Count == 0) return;

            // Hidden by default; only MSR400, MXA400, ALA50 and MXA30 show the first row's lock
            // control, with IsLockControl set when that row's toggle state is nonzero. A row with
            // no toggle entry reads 0 and gets false.
            AMPLimitList[0].LockContorlVisibility = false;
            SelectToggleButton.TryGetValue(AMPLimitList[0].Name, out int locSensVisibility);
            if (guid.Equals("MSR400") || guid.Equals("MXA400") || guid.Equals("ALA50") || guid.Equals("MXA30"))
            {
                AMPLimitList[0].LockContorlVisibility = true;
                AMPLimitList[0].IsLockControl = !(locSensVisibility == 0);
            }

            // Reads the current WorkModeList entry from the new-library state machine; among rows
            // with IsLockControl set, the first whose first parameter has post index 2 and matches
            // its Id and TypeValue gets its limits refreshed.
            var newDriveInfo = this._dataProcessor.GetNewLibData<AmpNewLibModel>("AmpNewLibStateMachine", -1, 2, 0, "WorkModeList");

            List<ProAMPLimitModel> items = AMPLimitList.Where(p => p.IsLockControl
                && p.NewDevParam.FirstOrDefault() is ParamModel pm
                && pm.PostIndex.Equals(2)
                && pm.NewParamModel != null && pm.NewParamModel.Id.Equals(newDriveInfo.Id)
                && pm.NewParamModel.TypeValue.Equals(newDriveInfo.TypeValue)).ToList();

            if (items.Count > 0)
            {
                var item = items.FirstOrDefault();
                this.SettinglimetValue(item);
            }
        }

        private void WorkModeChanged(WorkMode mode)
        {
            foreach (var limit in this.AMPLimitList)
            {
                // Ground mode hides the lock control on every row; other modes show it.
                limit.LockContorlVisibility = mode != WorkMode.GroundMode;
            }
        }

        /// <summary>
        /// 有源输出模式可以被其他人更改的话要调用这个方法更新
        /// </summary>
        /// <param name="guid"></param>
        private void OutModeUpdateEnable(string guid)
        {
            // In type 44 the first row is the output-mode row, whose enable follows
            // DeviceEnableLock.
            if (OBJ_TYPE == 44 && this.AMPLimitList != null)
                this.AMPLimitList[0].IsEnable = !this.DeviceEnableLock;
        }

        #endregion

        #region 功能方法
        /// <summary>
        /// 设置参数值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="Model"></param>
        private void Funciton_Action(string obj, AMPLimitStateModel Model)
        {
            float valuebak = 0;


            // Recorded before the empty-list check, so the gain maximum is kept even when there
            // are no rows.
            this.AmpMaxDisplayDictionary["gainmax"] = Model.LimitInfo.MaxAmptValue;


            if (this.AMPLimitList is null || AMPLimitList.Count == 0)
                return;

            //限制各个功能变换电压灵敏度，不得大于选中行的最大电压灵敏度
            //MXA20、MXA40功放参数动态变化，输出模式有关系
            if (OBJ_TYPE == 44 || _devGuid.Equals("MXA20") || _devGuid.Equals("MXA30") || _devGuid.Equals("MXA40") || _devGuid.Equals("MSR20"))
            {
                // This branch (type 44 and the listed devices) clamps the first row's views and
                // returns, so the ParamAction loop at the end runs only for other devices. The
                // dictionary is picked only when obj is non-null, otherwise _maxU keeps its
                // previous choice; the combined Bridge|Ground flag has its own case.
                if (obj != null)
                {
                    switch (Model.LimitInfo.Mode)
                    {
                        case WorkMode.GeneralMode:
                            this._maxU = _maxU_fixedV;/*  设定值-恒压 */


                            // Removing through _maxU removes from _maxU_fixedV itself. Type 22
                            // removes the key named by the unit type of parameter 507's view in
                            // the second row instead of "V".
                            if (this.OBJ_TYPE != 22)
                                this._maxU.Remove("V");
                            else
                            {
                                var pm507 = AMPLimitList[1].Param.FirstOrDefault(p => p.ParamModels.FirstOrDefault() is ParamModel pm && pm.Index == 507);
                                if (pm507.InputViews.FirstOrDefault() is VIEW_InputVoltage_Control681 iv)
                                    this._maxU.Remove(iv.InputVoltageUnitedType);
                            }
                            break;
                        case WorkMode.BridgeMode:
                            this._maxU = _maxU_Bri_fixedV;/*  / 桥接 / 恒压 */
                            break;
                        case WorkMode.GroundMode:
                            this._maxU = _maxU_fixedV;
                            break;
                        case WorkMode.BridgeMode | WorkMode.GroundMode:
                            this._maxU = _maxU_Bri;     /*  / 桥接 */
                            break;
                    }

                    if (_devGuid.Equals("MSR20"))
                        this._maxU.Clear();
                }
                {
                    float value;
                    if (AMPLimitList != null)
                    {
                        // Reads the second parameter of the first row: a voltage view above
                        // MaxVValue is set down to it, so 60 with a limit of 50 becomes 50 and the
                        // shown maximum is 50, while 40 stays and the shown maximum is 40.5.
                        switch (this.AMPLimitList[0].Param[1].ParamModels[0].InputViews)
                        {
                            case VIEW_InputVoltage_Control681 viv:
                                {
                                    value = viv.Number;
                                    valuebak = viv.Number;
                                    if (this.IsValueChange(value, Model.LimitInfo.MaxVValue))
                                        viv.SetValue(Model.LimitInfo.MaxVValue);
                                    this.AmpMaxDisplayDictionary["V"] = this.IsValueChange(valuebak, Model.LimitInfo.MaxVValue)
                                        ? Model.LimitInfo.MaxVValue : value + 0.5f;
                                    break;
                                }
                            case VIEW_InputVoltageEx control681:
                                {
                                    value = control681.Number;
                                    this.AmpMaxDisplayDictionary[control681.InputVoltageUnitedType] = this.IsValueChange(valuebak, Model.LimitInfo.MaxVValue)
                                        ? Model.LimitInfo.MaxVValue : value + 0.5f;
                                    break;
                                }
                        }
                        // The current view is clamped the same way: an ElecLimitValue of 12 with
                        // MaxCValue 10 is set to 10.
                        switch (this.AMPLimitList[0].Param[1].ParamModels[1].InputViews)
                        {
                            case VIEW_InputElectricityAndPower_Control690 viv:
                                {
                                    value = viv.ElecLimitValue;
                                    if (this.IsValueChange(value, Model.LimitInfo.MaxCValue))
                                        viv.ElecLimitValue = Model.LimitInfo.MaxCValue;
                                    this.AmpMaxDisplayDictionary["I"] = this.IsValueChange(valuebak, Model.LimitInfo.MaxCValue)
                                        ? Model.LimitInfo.MaxCValue : value + 0.5f;
                                    break;
                                }
                            case VIEW_InputVoltageEx control681:
                                {
                                    value = control681.Number;
                                    this.AmpMaxDisplayDictionary[control681.InputVoltageUnitedType] = this.IsValueChange(valuebak, Model.LimitInfo.MaxCValue)
                                        ? Model.LimitInfo.MaxCValue : value + .5f;
                                    break;
                                }
                        }
                    }
                    return;
                }
            }

            foreach (var Limit in AMPLimitList)
            {
                Limit.ParamAction?.Invoke(Limit, Model);
            }
        }

        /// <summary>
        /// 设置参数的显示和使能
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="Model"></param>
        private void GotFocus_Action(string obj, AMPLimitStateModel Model)
        {
            // Needs the display dictionary from CreateData; the first voltage row's maximum is
            // read from it by unit type, so that key must be present.
            if (this.AmpMaxDisplayDictionary is null) return;

            if (AMPLimitList != null)
            {
                var lst = this._AMPLimitList.Where(p =>
                p.Param != null
                && p.Param.FirstOrDefault() is VIEW_InputVoltage_Control681 iv681
                && iv681.Model.TypeMode == EType_InputVoltage_Control681.Voltage).ToList();

                if (lst.Any())
                {
                    if (lst.FirstOrDefault().Param.FirstOrDefault() is VIEW_InputVoltage_Control681 iv)
                    {
                        Model.LimitInfo.MaxVValue = this.AmpMaxDisplayDictionary[iv.InputVoltageUnitedType];
                        iv.SetMaxValue(this.AmpMaxDisplayDictionary[iv.InputVoltageUnitedType]);
                    }
                }
            }


            foreach (var Limit in AMPLimitList)
            {
                Limit.GotFocusedAction?.Invoke(Limit, Model);
            }
        }

        /// <summary>
        /// A value above the highest one allowed must change to it.
        /// </summary>
        private bool IsValueChange(float old, float value)
        {
            // Equal values count as within the limit: 50 against 50 gives false.
            return old > value;
        }

        private float GetAmpGainOffset(string channel)
        {
            // Reads the GainOffsetE4208 lock object at index 1; with no lines, or no entry whose
            // HString equals the channel, the offset is 0.
            IGainOffset174C[] _gainOffsetE4208 = (IGainOffset174C[])this._AMPOperate.PreSet.GetLockObjectParamModel("GainOffsetE4208", 1).ValueLines;
            if (_gainOffsetE4208.Length > 0)
            {
                var _gainOffset = _gainOffsetE4208[0];
                var gainOffset = _gainOffset.GainOffsetList.Where(x => x.HString is HString hs && hs.Equals(channel));
                if (gainOffset.Any())
                    return gainOffset.FirstOrDefault().GainOffsetValue;
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// 预设切换（含远程切换）
        /// </summary>
        public override void PresetLockParam_LockObjectChanged()
        {
            // Rebuilds rows, dictionaries and toggle states, then calls SetOriginal on each row's
            // numeric control where one exists. The constructor also passes this method as the
            // ReadAMPLimits callback.
            this.CreateData();
            this.AMPLimitList.ToList().ForEach((item) => item.NumUpDownExVmls?.SetOriginal());
        }

        /// <summary>
        /// UI-初始化限制值
        /// </summary>
        private void InitLimitValue()
        {
            // The low-sensitivity row is looked up by name; layouts without one have no limits.
            var _LOgain = this.AMPLimitList.FirstOrDefault(p => p.Name == "低灵敏度");
            if (_LOgain == null) return;

            float _AmpAMaxValue = 0, _AmpBMaxValue = 0;
            // Starts from the first low-row parameter's limits; inside the loop ampMaxValue trails
            // one parameter behind.
            float ampMaxValue = _LOgain.Param[0].ParamModels[0].NewUpLimitValue;
            float ampMinValue = _LOgain.Param[0].ParamModels[0].NewDownLimitValue;
            foreach (var scd in _LOgain.Param)
            {
                foreach (var pm in scd.ParamModels)
                {
                    HString statu = "";
                    if (pm.NewParamModel is TLVP)
                        statu = ((TLVP)pm.NewParamModel).V.Status;
                    if (pm.NewParamModel is TLVPs)
                        statu = ((TLVPs)pm.NewParamModel).V.Status;
                    // A parameter whose status matches the library status value gives its own
                    // upper limit to its channel; otherwise the channel takes the previous
                    // parameter's upper limit. With a channel-1 parameter first, limit 80 and
                    // another status, channel 1 gets 80 from the starting value; a matching
                    // channel-2 parameter with 60 then gives 60. Channels other than 1 and 2
                    // change nothing, and a channel never seen stays 0.
                    if (statu == AmpNewLibModel.LibStatusValue)
                    {
                        if (pm.AMPChannel == 1)
                            _AmpAMaxValue = pm.NewUpLimitValue;
                        if (pm.AMPChannel == 2)
                            _AmpBMaxValue = pm.NewUpLimitValue;
                    }
                    else
                    {
                        if (pm.AMPChannel == 1)
                            _AmpAMaxValue = ampMaxValue;
                        if (pm.AMPChannel == 2)
                            _AmpBMaxValue = ampMaxValue;
                    }
                    ampMaxValue = pm.NewUpLimitValue;
                    ampMinValue = pm.NewDownLimitValue;
                }
            }

            this.Max_V = 0;

            // Channel 1's maximum feeds the general/ground and bridge dictionaries and channel 2's
            // the combined bridge-ground one; types 22, 17 and 101 also get V1 and V2 keys with
            // the same value.
            this._maxU_fixedV.Clear();
            this._maxU_fixedV.Add("V", _AmpAMaxValue);
            this._maxU_Bri_fixedV.Clear();
            this._maxU_Bri_fixedV.Add("V", _AmpAMaxValue);
            if (OBJ_TYPE == 22 || OBJ_TYPE == 17 || OBJ_TYPE == 101)
            {
                this._maxU_fixedV.Add("V1", _AmpAMaxValue);
                this._maxU_fixedV.Add("V2", _AmpAMaxValue);
                this._maxU_Bri_fixedV.Add("V1", _AmpAMaxValue);
                this._maxU_Bri_fixedV.Add("V2", _AmpAMaxValue);
            }

            this._maxU_Bri.Clear();
            this._maxU_Bri.Add("V", _AmpBMaxValue);
            if (OBJ_TYPE == 22 || OBJ_TYPE == 17 || OBJ_TYPE == 101)
            {
                this._maxU_Bri.Add("V1", _AmpBMaxValue);
                this._maxU_Bri.Add("V2", _AmpBMaxValue);
            }
        }

        private void SettinglimetValue()
        {
            // Takes the second row; the null check guards only a null list.
            var item = this.AMPLimitList?[1];
            if (item != null) SettinglimetValue(item);
        }

        /// <summary>
        /// 动态确定当前数值的位置
        /// </summary>
        /// <param name="Item"></param>
        private void SettinglimetValue(AMPLimitStateModel Item)
        {
            // The row's limits are those of the mode-list entry its first parameter stands for.
            if (!(Item is ProAMPLimitModel row) || !(row.NewDevParam.FirstOrDefault() is ParamModel pm)
                || !(CurMess?.AMP_V_I_P_Upper?.ElementAtOrDefault(pm.PostIndex) is AMP_V_I_P_Upper entry))
                return;
            // PostIndex 1 reads the second entry's Workmode, Voltage_Upper and Current_Upper; a
            // missing row, parameter or entry returns early and leaves the limits unchanged.
            Item.LimitInfo.Mode = entry.Workmode;
            Item.LimitInfo.MaxVValue = entry.Voltage_Upper;
            Item.LimitInfo.MaxCValue = entry.Current_Upper;
        }

        /// <summary>
        /// 得到输出模式。  InputVoltage_Control.UnitedType 输出模式
        /// </summary>
        /// <param name="OutMode"></param>
        /// <returns></returns>
        private Enum_MaxUIType GetOutMode(ProAMPOutMode OutMode, WorkModeModel WorkMode)
        {
            // Converts by underlying numeric value, so the two enums' members must line up; the
            // WorkMode argument is not read.
            return (Enum_MaxUIType)OutMode;
        }

        public override void Dispose()
        {
            if (this.AMPLimitList != null)
                this.AMPLimitList.Clear();

            // The rows are cleared and the preset locked before the base class disposes.
            this._AMPOperate.PreSet?.Lock();
            base.Dispose();
        }
        #endregion
    }

    /// <summary>
    /// Bindable flag for the sensitivity part of the view; setting it raises change notification.
    /// </summary>
    public class AmpViewVisible : BindableBase
    {
        private bool _sensitivity;
        public bool Sensitivity
        {
            get { return _sensitivity; }
            set { SetProperty(ref _sensitivity, value); }
        }
    }
}
