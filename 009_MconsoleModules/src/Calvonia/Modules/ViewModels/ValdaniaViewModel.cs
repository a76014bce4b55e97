/*
 * Builds command frames for a device and sends them. The constructor loads the parameter rows
 * (minus ConfigLevel 1) and the controller kinds, then selects the first function; through the
 * SelectOperate setter, that builds the frame and the parameter list. ParamList holds one
 * ValdaniaParamModel per row whose ByType matches the selected function byte. Picking a controller
 * kind sets ControlCode, and a choice in a linked drop-down refreshes the choices of the items it
 * names. OKClick rebuilds the frame from ControlCode, the function and the current parameter
 * values, then sends it as a hex string to the port given on send or at opening.
 */
namespace Calvonia.Modules.ViewModels
{
    using Calvonia.Commom.Extensions;
    using Mconsole.Commom.Helper;
    using Mconsole.Commom.Interface;
    using Mconsole.Commom.Models.Database;
    using Mconsole.Modules.ViewModels;
    using Calvonia.Commom.Models.Port;
    using Calvonia.Controls.Windows;
    using Calvonia.Modules.Resource;
    using DevOperate;
    using Newtonsoft.Json;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;
    using Prism.Services.Dialogs;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    public partial class ValdaniaViewModel : WinViewModelBase
    {
        /// <summary>
        /// Two sources: the type rows, of which only ItemCategory rows are read, and the parameter
        /// configuration rows that fill ParamList.
        /// </summary>
        IDataAccess<DevOperate.TypeModel> _dataAccess;
        IDataAccess<ValdaniaDataModel> _supcondataAccess;
        string _lang;
        public List<ValdaniaDataModel> _valdaniaParam;
        /// <summary>
        /// The last frame built by GreateData; OKClick rebuilds it just before it is sent.
        /// </summary>
        byte[] _funcionList;
        /// <summary>
        /// The fallback port set in OnDialogOpened, used by OKClick when the send parameters carry
        /// no port.
        /// </summary>
        PortConfigModel _port;
        ObservableCollection<ItemCategory> _categoryList;
        ItemCategory _selectcategory;

        ObservableCollection<ItemOperate> _operateList;

        ItemOperate _selectOperate;
        DelegateCommand _itemChangeCommand;

        public ValdaniaViewModel(IDataAccess<DevOperate.TypeModel> dataAccess, IDataAccess<ValdaniaDataModel> supcondataAccess)
        {
            _dataAccess = dataAccess;
            _supcondataAccess = supcondataAccess;
            // Records with ConfigLevel 1 are excluded.
            // This list is the source for every later GetValdaniaParaList call.
            _valdaniaParam = _supcondataAccess.GetData().Where(x => x.ConfigLevel != 1).ToList();
            // The controller kinds are the type rows of ItemCategory: name and address byte.
            CategoryList = new ObservableCollection<ItemCategory>(_dataAccess.GetData().Where(x => x.TypeName == nameof(ItemCategory)).Select(x => new ItemCategory { ProName = x.Type, Value = x.param_value, ReadByte = (byte)x.Value }));

            // SelectOperate is still null here, so this call returns at once. UpdataOperate then
            // selects function 0x11, whose setter builds the frame and ParamList, and the next
            // statement builds ParamList once more.
            GreateData();
            UpdataOperate();
            ParamList = GetValdaniaParaList(_valdaniaParam);
        }

        /// <summary>
        /// Every frame starts with these five bytes and ends with frameEnd written twice.
        /// </summary>
        byte[] frameHead = { 0xF9, 0x46, 0x00, 0x00, 0x01 };
        byte frameEnd = 0xFF;

        /// <summary>
        /// 设备类型
        /// </summary>
        public ObservableCollection<ItemCategory> CategoryList { get => _categoryList; set => _categoryList = value; }
        /// <summary>
        /// 设备类型选择
        /// </summary>
        public ItemCategory SelectCategory { get => _selectcategory; set => SetProperty(ref _selectcategory, value); }

        /// <summary>
        /// 功能选项
        /// </summary>
        public ObservableCollection<ItemOperate> OperateList { get => _operateList; set => _operateList = value; }
        /// <summary>
        /// 功能选项
        /// </summary>
        public ItemOperate SelectOperate
        {
            get => _selectOperate;
            set
            {
                _selectOperate = value;
                // No change notification is raised here; instead the setter rebuilds the frame and
                // ParamList for the new function.
                OperateToUpdatas(value);
            }
        }

        /// <summary>
        /// item改变事件
        /// </summary>
        public DelegateCommand ItemChangeCommand => _itemChangeCommand ?? (_itemChangeCommand = new DelegateCommand(ItemChange));

        private ObservableCollection<ValdaniaParamModel> _paramList;
        /// <summary>
        /// 数据变量集合
        /// </summary>
        public ObservableCollection<ValdaniaParamModel> ParamList
        {
            get => _paramList;
            set
            {
                SetProperty(ref _paramList, value);
            }
        }
        private string _controlCode;

        /// <summary>
        /// Kept as text and parsed as a byte by GreateData, so text that is not a whole number from
        /// 0 to 255, such as "300", is written as 0.
        /// </summary>
        public string ControlCode { get => _controlCode; set => SetProperty(ref _controlCode, value); }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="parameter"></param>
        public override void OKClick(IDialogParameters parameter)
        {
            // A port in the send parameters takes precedence; a null parameter object or a missing
            // "data" entry falls back to _port.
            var port = parameter?.GetValue<PortConfigModel>("data") ?? _port;
            GreateData();
            var result = PortOperate.ClientSend(port, DevHelper.toHexString(_funcionList));
            // A failed send shows a warning only on a TCP client port; other port types fail with
            // no message here.
            if (!result.IsSuccess && port.PortType == PortType.TCPCLIENT)
                ToastHelper.ShowWarning("Send Data Failed ");

        }

        /// <summary>
        /// The opener names the port ("data"); else it is the program's serial port (CSysMess.Port,
        /// at the rate the port settings dialog chose). The send button uses it.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            _port = parameters.GetValue<PortConfigModel>("data") ?? new PortConfigModel { PortType = PortType.SERIAL, PortName = CSysMess.Port, BaudRate = CSysMess.BaudRate };
        }

        /// <summary>
        /// 生成发送的数据
        /// </summary>
        private void GreateData()
        {
            if (SelectOperate == null)
                return;
            // Layout so far: five head bytes, the function byte, the control code, 0x00, then the
            // function byte again. With function 0x11, ControlCode "5" and no parameters, the
            // finished frame is F9 46 00 00 01 11 05 00 11 FF FF, eleven bytes.
            List<byte> total = new List<byte>();
            total.AddRange(frameHead);
            total.Add(SelectOperate.FunctionByte);

            byte.TryParse(ControlCode, out var code);
            total.Add(code);
            total.Add(0x00);
            total.Add(SelectOperate.FunctionByte);

            // Declared outside the loop. Items whose ControlType is not 0, 2 or 3 reuse the
            // previous item's value, or 0 if they come first.
            var paramValue = 0.0f;
            if (ParamList != null && ParamList.Count > 0)
                foreach (var item in ParamList)
                {
                    switch (item.ControlType)
                    {
                        case 0:
                            // Numeric items send the number held in Value.
                            paramValue = float.Parse(item.Value.ToString());
                            break;
                        case 2:
                        case 3:
                            // Drop-down items send the selected choice's Value parsed as a float;
                            // the Key built for each choice does not go into the frame.
                            paramValue = float.Parse(item.SelectModel.Value);
                            break;
                    }
                    // Each parameter adds its ReadByte, then the value bytes from
                    // DevHelper.GetParamBytes for the selected function's ParamType, so a
                    // parameter's width depends on that type.
                    total.Add(item.ReadByte);
                    byte[] param = DevHelper.GetParamBytes(SelectOperate.ParamType, paramValue);
                    total.AddRange(param);
                }
            total.Add(frameEnd);
            total.Add(frameEnd);
            _funcionList = total.ToArray();
        }

        /// <summary>
        /// 功能选项跟新
        /// </summary>
        private void UpdataOperate()
        {
            // Sixteen fixed functions. FunctionByte picks which configuration rows appear in
            // ParamList (through ByType) and is written twice into the frame, and ParamType
            // chooses how parameter values are encoded.
            OperateList = new ObservableCollection<ItemOperate>()
            {
                new ItemOperate(){ FunctionByte = 0x11,ParamType=ParamType.Byte,ProName=Strings.find_controller},
                new ItemOperate(){ FunctionByte = 0x12,ParamType=ParamType.Float,ProName=Strings.send_data},
                new ItemOperate(){ FunctionByte= 0x13,ParamType=ParamType.Float,ProName=Strings.set_throttle,Value="6000"},
                new ItemOperate(){ FunctionByte = 0x14, ParamType=ParamType.Float, ProName=Strings.circulation_time,Value="10"},
                new ItemOperate(){ FunctionByte = 0x15, ProName=Strings.absolutely_zero,Value="0"},
                new ItemOperate(){ FunctionByte = 0x16, ParamType=ParamType.ObjectTemp,ProName=Strings.object_target_set,Value="0"},
                new ItemOperate(){ FunctionByte = 0x17, ParamType=ParamType.ObjectTemp,ProName=Strings.acquisition_time,Value="1000"},
                new ItemOperate(){ FunctionByte = 0x18, ParamType=ParamType.NoParam,ProName=Strings.stop_sampling},
                new ItemOperate(){ FunctionByte = 0x19, ParamType=ParamType.ObjectTemp,ProName=Strings.sampling_rates,Value="1000"},
                new ItemOperate(){ FunctionByte = 0x1B, ParamType=ParamType.NoParam,ProName=Strings.Protective_gas_gasonl},
                new ItemOperate(){ FunctionByte = 0x1C, ParamType=ParamType.NoParam,ProName=Strings.Stants_by},
                new ItemOperate(){ FunctionByte = 0x20, ParamType=ParamType.TMC2138Speed,ProName=Strings.stepper_motor_speed,Value="0"},
                new ItemOperate(){ FunctionByte = 0x21, ParamType=ParamType.TMC2138Start,ProName=Strings.stepper_motor_start},
                new ItemOperate(){ FunctionByte = 0x22, ParamType=ParamType.TMC2138Reverse,ProName=Strings.stepper_motor_reverse},
                new ItemOperate(){ FunctionByte = 0x23, ParamType=ParamType.NoParam,ProName=Strings.stepper_motor_stop},
                new ItemOperate(){ FunctionByte = 0x27, ParamType=ParamType.TMC2138Step,ProName=Strings.stepper_motor_step}
            };
            // Assigning through the property runs OperateToUpdatas, so this also builds the first
            // frame and parameter list.
            SelectOperate = OperateList.FirstOrDefault(p => p.FunctionByte == 0x11);
        }

        /// <summary>
        /// 跟新参数控件组
        /// </summary>
        /// <param name="model"></param>
        private void OperateToUpdatas(ItemOperate model)
        {
            // The model argument is not read, because the setter has already stored it in
            // SelectOperate. The frame is built here from the ParamList still in place, before
            // that list is replaced; OKClick builds it again before sending.
            GreateData();
            ParamList = GetValdaniaParaList(_valdaniaParam);
        }


        /// <summary>
        /// 获取配置的参数列表
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private ObservableCollection<ValdaniaParamModel> GetValdaniaParaList(List<ValdaniaDataModel> list)
        {
            // Filters by the selected function byte and throws if SelectOperate is null. The list
            // argument is not read; _valdaniaParam is used instead. Results are ordered by
            // ConfigLevel, which sets the order of parameters in the frame.
            var valdaniaList = _valdaniaParam.Where(p =>
                                p.ByType.Equals(SelectOperate.FunctionByte))
                                   .OrderBy(p => p.ConfigLevel).ToList();
            var supcons = new List<ValdaniaParamModel>();

            foreach (var item in valdaniaList)
            {
                // The model's ControlType is 0 whenever ControParam is null, but the switch below
                // reads the row's own ControlType, so the row still decides which fields get
                // filled.
                var valdania = new ValdaniaParamModel
                {
                    Name = item.Name,
                    ReadByte = item.BitAddress,
                    ControlType = item.ControParam == null ? 0 : item.ControlType,
                    ConfigData = item
                };

                switch (item.ControlType)
                {
                    // Numeric input: Value and Step are parsed from the row's text with
                    // float.Parse, so text that is not a number throws; Min and Max are copied as
                    // they are.
                    case 0:
                        valdania.Value = float.Parse(item.Value);
                        valdania.MinValue = item.Min;
                        valdania.MaxValue = item.Max;
                        valdania.Step = float.Parse(item.Step);
                        break;
                    case 1:
                        break;
                    // Drop-down: each choice key joins Control and the choice's Key as text. The
                    // choice whose Value equals the row's Value gets Default as its key in
                    // DataList, while SelectModel is a separate item that carries the joined key.
                    case 2:
                        var model = JsonConvert.DeserializeObject<ControParamModel>(item.ControParam);
                        // A row whose ControParam deserializes to null is treated as numeric, with
                        // Value, limits and Step left at 0.
                        if (model == null) { valdania.ControlType = 0; break; }
                        model.ControlSelects.ForEach(x =>
                        {
                            if (!x.Value.Equals(item.Value))
                            {
                                valdania.DataList.Add(new ComboxItemByte() { Key = model.Control + x.Key, Value = x.Value, ProName = x.Value });
                            }
                            else
                            {
                                valdania.DataList.Add(new ComboxItemByte() { Key = model.Default, Value = x.Value, ProName = x.Value });

                                valdania.SelectModel = new ComboxItemByte() { Key = model.Control + x.Key, Value = x.Value, ProName = x.Value };
                            }
                        });

                        break;
                    // Keys here are the numeric sum of Control and the parsed Key, turned into
                    // text by ToHex. The selection is matched by comparing the row's Value and the
                    // choice's Value as integers, so text in either that is not an integer throws.
                    case 3:
                        var model1 = JsonConvert.DeserializeObject<ControParamModel>(item.ControParam);
                        if (model1 == null) { valdania.ControlType = 0; break; }
                        model1.ControlSelects.ForEach(x =>
                        {
                            valdania.DataList.Add(new ComboxItemByte() { Key = (model1.Control + int.Parse(x.Key)).ToHex(), Value = x.Value, ProName = x.Value });
                            if (int.Parse(item.Value).Equals(int.Parse(x.Value)))
                                valdania.SelectModel = new ComboxItemByte() { Key = (model1.Control + int.Parse(x.Key)).ToHex(), Value = x.Value, ProName = x.Value };
                        });

                        break;
                }
                // Subscribed only after SelectModel was first set, so building the list triggers
                // no linked updates; ItemChange runs them for drop-downs afterwards.
                valdania.SelectChange += SelectChangeComboBox;

                // Rows with other ControlType values stay hidden, yet they remain in ParamList and
                // GreateData still writes their bytes.
                if (item.ControlType == 0 || item.ControlType == 1
                    || item.ControlType == 2 || item.ControlType == 3)
                    valdania.IsVisibility = true;
                supcons.Add(valdania);
            }
            return new ObservableCollection<ValdaniaParamModel>(supcons);
        }

        /// <summary>
        /// item改变
        /// </summary>
        private void ItemChange()
        {
            // The category's byte is stored as decimal text, which GreateData parses back. The
            // parameter list is then rebuilt with new objects, discarding any values edited so
            // far.
            ControlCode = SelectCategory.ReadByte.ToString();
            ParamList = GetValdaniaParaList(_valdaniaParam);

            foreach (ValdaniaParamModel item in ParamList)
            {
                switch (item.ControlType)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        // Drop-down items push their current choice to the items they drive,
                        // because the fresh list was built with no handler attached.
                        SelectChangeComboBox(item);
                        break;
                    case 3:

                        break;
                }
            }
        }

        /// <summary>
        /// code发生改变更新设备地址
        /// </summary>
        private void CodeUpdata()
        {
            // The reverse of ItemChange: the typed code selects the matching controller kind. When
            // none matches, SelectCategory becomes null and ParamList stays as it was.
            byte.TryParse(ControlCode, out var code);
            SelectCategory = CategoryList.Where(p => p.ReadByte.Equals(code)).FirstOrDefault();
            if (SelectCategory != null)
            {
                ParamList = GetValdaniaParaList(_valdaniaParam);
            }
        }

        /// <summary>
        /// 选项改变时同步改变其他绑定它的组件
        /// </summary>
        /// <param name="data">发生改变的控件</param>
        private void SelectChangeComboBox(ValdaniaParamModel data)
        {
            // Names of the ParamList items this one drives; null or empty means there is no linked
            // update.
            var _bindingList = data.ByChangeItemNames;
            if (_bindingList != null && _bindingList.Any())
            {
                foreach (var item in _bindingList)
                {
                    foreach (var model in ParamList)
                    {
                        if (item.Equals(model.Name))
                        {
                            // Each driven item's choices are rebuilt from its own ControParam. The
                            // choice whose Value equals the driving item's selected Value gets
                            // Default as its key, and the others get the joined Control and Key.
                            model.DataList.Clear();

                            var controParmModel = JsonConvert.DeserializeObject<ControParamModel>(model.ConfigData.ControParam);
                            controParmModel.ControlSelects.ForEach(x =>
                            {
                                if (!x.Value.Equals(data.SelectModel.Value))
                                {
                                    model.DataList.Add(new ComboxItemByte() { Key = controParmModel.Control + x.Key, Value = x.Value, ProName = x.Value });
                                }
                                else
                                {
                                    model.DataList.Add(new ComboxItemByte() { Key = controParmModel.Default, Value = x.Value, ProName = x.Value });
                                }
                            });
                            // The choice keyed Default is looked up, and the first item with its
                            // Value is selected; failing that, the first item is selected, or null
                            // for an empty list. Setting SelectModel raises that item's
                            // SelectChange, so the update carries on through any items it drives
                            // in turn.
                            var value = model.DataList.Where(p => p.Key.Equals(controParmModel.Default)).FirstOrDefault()?.Value;
                            var selectModel = model.DataList.Where(p => p.Value.Equals(value)).FirstOrDefault();
                            if (selectModel != null)
                                model.SelectModel = selectModel;
                            else
                                model.SelectModel = model.DataList.FirstOrDefault();
                        }
                    }
                }
            }
        }

        private void SelectChangeTextBox(ValdaniaParamModel data)
        {
        }
    }

    /// <summary>
    /// A function entry. Its setters assign fields directly and raise no change notification.
    /// </summary>
    public class ItemOperate : BindableBase
    {
        private string _proname;
        private string _value;
        private string _paramType;

        public string ProName { get => _proname; set => _proname = value; }
        public string Value { get => _value; set => _value = value; }
        public string ParamType { get => _paramType; set => _paramType = value; }
        public byte FunctionByte { get; set; }
    }

    /// <summary>
    /// A controller kind. ReadByte is the type row's Value cast to byte, and it becomes ControlCode
    /// when the kind is picked.
    /// </summary>
    public class ItemCategory : BindableBase
    {
        private string _proname;
        private string _value;

        public string ProName { get => _proname; set => _proname = value; }
        public string Value { get => _value; set => _value = value; }
        public byte ReadByte { get; set; }
    }

    /// <summary>
    /// One parameter control. Only the SelectModel setter does more than store a value: it raises
    /// SelectChange on every assignment, including the same choice or null. No setter raises
    /// PropertyChanged.
    /// </summary>
    public class ValdaniaParamModel : BindableBase
    {
        private string _name;
        /// <summary>
        /// Created with the object, so DataList starts empty rather than null.
        /// </summary>
        private ObservableCollection<ComboxItemByte> _datalist = new ObservableCollection<ComboxItemByte>();
        private ComboxItemByte _selectModel;
        private float _value;
        private float _minValue;
        private float _maxValue;
        private float _step;
        private int _controlType;

        private bool _isVisibility;

        public string Name { get => _name; set => _name = value; }

        /// <summary>
        /// 下拉框列表数据源
        /// </summary>
        public ObservableCollection<ComboxItemByte> DataList
        {
            get => _datalist;
            set
            {
                _datalist = value;
            }
        }
        /// <summary>
        /// 选择改变
        /// </summary>
        public ComboxItemByte SelectModel
        {
            get => _selectModel;
            set
            {
                _selectModel = value;
                SelectChange?.Invoke(this);
            }
        }

        public float Value { get => _value; set => _value = value; }
        public float MinValue { get => _minValue; set => _minValue = value; }
        public float MaxValue { get => _maxValue; set => _maxValue = value; }
        public float Step { get => _step; set => _step = value; }
        public int ControlType { get => _controlType; set => _controlType = value; }
        public bool IsVisibility { get => _isVisibility; set => _isVisibility = value; }

        /// <summary>
        /// 选择改变,添加到组件绑定的组件
        /// </summary>
        public event System.Action<ValdaniaParamModel> SelectChange;
        /// <summary>
        /// 参数字节码
        /// </summary>
        public byte ReadByte { get; set; }
        /// <summary>
        /// 绑定的数据
        /// </summary>
        public ValdaniaDataModel ConfigData { get; set; }
        /// <summary>
        /// 与之相关联的集合数据
        /// </summary>
        public List<string> ByChangeItemNames { get; set; }
    }

    /// <summary>
    /// One drop-down choice. Value is what the frame carries and what choices are matched on; Key
    /// holds either the built code or the Default marker.
    /// </summary>
    public class ComboxItemByte : BindableBase
    {
        private string _proname;
        private string _value;
        private string _key;

        public string ProName { get => _proname; set => _proname = value; }
        public string Value { get => _value; set => _value = value; }
        public string Key { get => _key; set => _key = value; }
    }
}
