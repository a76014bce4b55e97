using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Database;
using Mconsole.Commom.Models.Win;
using Mconsole.Modules.Models.Win;
using AppHelper;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Mconsole.Commom;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using GpioStandIn;

namespace Mconsole.Modules.ViewModels
{
    public partial class GPIOViewModel : WinViewModelBase
    {
        private IDataAccess<TypeModel> _dataAccess;
        private IDataAccess<GPIOParamModel> _GPIOParamdataAccess;
        private List<GPIOParamModel> _GPIOParams;
        private DelegateCommand _reSetAllCommand;
        private DelegateCommand _main_Loaded;
        public DelegateCommand ReSetAllCommand { get { return _reSetAllCommand; } }
        public DelegateCommand Main_Loaded { get { return _main_Loaded; } }


        private ObservableCollection<GPIOItem> _gpioList;

        public ObservableCollection<GPIOItem> GPIOList
        {
            get { return _gpioList; }
            set
            {
                _gpioList = value;
                RaisePropertyChanged();
            }
        }

        private GPIOItem _selectGPIO;

        public GPIOItem SelectGPIO
        {
            get { return _selectGPIO; }
            set { _selectGPIO = value; RaisePropertyChanged(); SelectGPIOChanged(); }
        }
        private ObservableCollection<ComboxItemInt> _gpioSides;

        public ObservableCollection<ComboxItemInt> GPIOSides
        {
            get { return _gpioSides; }
            set
            {
                _gpioSides = value;
                RaisePropertyChanged();
            }
        }


        private ComboxItemInt _selectGPIOSide;

        public ComboxItemInt SelectGPIOSide
        {
            get { return _selectGPIOSide; }
            set
            {
                _selectGPIOSide = value;
                RaisePropertyChanged();
                GPIOSideChanged();
            }
        }
        private ObservableCollection<ItemOperate> _gpioTypes;

        public ObservableCollection<ItemOperate> GPIOTypes
        {
            get { return _gpioTypes; }
            set
            {
                _gpioTypes = value;
                RaisePropertyChanged();
            }
        }

        private ItemOperate _selectType;

        public ItemOperate SelectType
        {
            get { return _selectType; }
            set { _selectType = value; RaisePropertyChanged(); }
        }


      

        public Dictionary<int, ProGPIO> GPIOParams { get; set; }
        public ProGPIO SelectGPIOParam
        {
            get
            {
                if (GPIOParams.ContainsKey(SelectType.Id))
                    return GPIOParams[SelectType.Id];
                return new ProGPIO();
            }

        }

        private ObservableCollection<GPIOItemModel> _paramList;

        public ObservableCollection<GPIOItemModel> ParamList
        {
            get { return _paramList; }
            set
            {
                _paramList = value;
                RaisePropertyChanged();
            }
        }

        private bool _isOn;

        public bool IsOn
        {
            get { return _isOn; }
            set
            {
                _isOn = value;
                RaisePropertyChanged();
            }
        }


        public GPIOViewModel(IDataAccess<TypeModel> dataAccess, IDataAccess<GPIOParamModel> gPIOParamdataAccess)
        {
            _dataAccess = dataAccess;
            _GPIOParamdataAccess = gPIOParamdataAccess;
            _reSetAllCommand = new DelegateCommand(ReSetAll);
            _main_Loaded = new DelegateCommand(Loaded);
        }


        /// <summary>
        /// 弹出窗完成回调处理。
        /// </summary>
        /// <param name="parameter">回调参数。</param>
        public override void OKClick(IDialogParameters parameter)
        {
         
          
            _GPIOParams = GPIOParams.Select(x =>
            {
                var model = new GPIOParamModel();
                model.GPIONO = x.Key;
                model.GPIOParameter = JsonConvert.SerializeObject(x.Value);
                return model;
            }).ToList();
            base.OKClick(parameter);
        }
        string _lang;
        List<TypeModel> _typelist;
        private bool isOne;
        /// <summary>
        /// 弹出窗打开回调。
        /// </summary>
        /// <param name="parameters">弹出窗参数。</param>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            WinOnDialogOpened_prepare(parameters);
            


            try
            {

                _lang = System.Globalization.CultureInfo.CurrentUICulture.Name;

                _typelist = _dataAccess.DataAccesser.Where(x => x.TypeName.Equals(typeof(EnumEEPromOperation).Name)).ToList();
                GPIOParams = _GPIOParamdataAccess.DataAccesser.ToDictionary(x => x.GPIONO, y => y.GPIOParameter.BidirectionalMapper<ProGPIO>());
                _GPIOParams = _GPIOParamdataAccess.DataAccesser;

                GreateData();
              
            }
            catch (System.Exception e)
            {
                LogHelper.WriteLog("GPIOViewModel", e);
                throw;
            }
        }

        private void GreateData()
        {
            GPIOList = new ObservableCollection<GPIOItem>();
            var sides = _dataAccess.DataAccesser.Where(x => x.TypeName.Equals(typeof(EnumLRSelect).Name));
            GPIOSides = new ObservableCollection<ComboxItemInt>(sides.Select(x => new ComboxItemInt { ProName = x.Type, Value = x.Value }));
            var enumGpioType = _dataAccess.DataAccesser.Where(x => x.TypeName.Equals(nameof(EnumGpioType))).OrderBy(x => x.Value)
                .Select(x => new TypeModel
                {
                    TypeName = x.TypeName,
                    Value = x.Value,
                    Id = x.Id,
                    Type = x.Type,
                    Note = x.Note,
                    IsEnabled = true
                }).ToList();
            foreach (var typem in _typelist)
            {
                var item = enumGpioType.FirstOrDefault(x => x.Value.ToString() == typem.Value.ToString());
                if (item != null)
                {
                    item.IsEnabled = false;

                }
            }
            foreach (var t in enumGpioType)
            {
                var model = new GPIOItem(_dataAccess, t, IsOn);
                model.GPIOSide = new ObservableCollection<ItemOperate>(sides.Select(x => new ItemOperate { ProName = x.Type, Id = x.Value }));
                GPIOList.Add(model);
            }
            SelectGPIO = GPIOList.FirstOrDefault();
        }

        private void Loaded()
        {
            SelectGPIO = GPIOList.First();
        }

        private void ReSetAll()
        {
            if (HardwareDevices.Instance.IsLinkMixer)
            {
                ReSetWebAll();
                return;
            }
            if (HardwareDevices.Instance.mixer.I2cDevice == null) return;
                var isok = HardwareDevices.Instance.mixer.I2cDevice.SetGPIO_ReSet();
            if (isok.Item1)
            {
                var gpio    = new GPIOBase(isok.Item2);
#if Pic18F46K42_16MB_128KB_Debug
                DetectionAssistant.Warehouse.SetGPIOs(gpio);
                DetectionAssistant.Warehouse.Nvram.SaveGPIO(gpio);
#elif Pic18F57Q84_32MB_256KB_Debug
                DetectionAssistant.Warehouse.DAP4K.SetGPIOs(gpio);
                DetectionAssistant.Warehouse.Nvram.SaveGPIO(gpio);
#endif
            }
        }

        /// <summary>
        /// 硬件恢复出厂值
        /// </summary>
        private void ReSetWebAll()
        {
            DetectionAssistant.Warehouse.SetProTarget(new GPIOBase(Enumerable.Repeat((byte)0x78, 15).ToArray()));
            DetectionAssistant.Warehouse.ProTarget.ProType = (short)(AutoSelectSide.StandardCheck | AutoSelectSide.StereoCheck);
        }

        private void GPIOSideChanged()
        {
            if (SelectGPIO == null || SelectGPIOSide == null) return;
            var no = SelectGPIO.GpioTypeModel.Value;
            if (!GPIOParams.ContainsKey(no)) GPIOParams[no] = new ProGPIO();
            GPIOParams[no].LRSelect = SelectGPIOSide.Value;
            if (IsOn)
                HardwareDevices.Instance.mixer.I2cDevice.SetGPIOs(new GPIOBase(GPIOParams[no].GPIOValuesWrite()[0]));
        }






        private void SelectGPIOChanged()
        {
            if (SelectGPIO == null) return;
            var val = SelectGPIO.GpioTypeModel.Value;
            if (GPIOParams.ContainsKey(val))
            {

                SelectGPIOSide = GPIOSides.FirstOrDefault(x => x.Value == GPIOParams[val].LRSelect);
            }
            TypeToUpdatas(SelectGPIO.SelectGPIOType);
        }


        private void TypeToUpdatas(ItemOperate model)
        {

            switch (model.Operate)
            {
                case ItemOeprationEnum.UpDate:
                    ParamList = GetGPIOParaList(_GPIOParams.Where(x => x.GPIONO == model.Id).ToList());
                    break;
                case ItemOeprationEnum.NoChange:
                    ParamList = new ObservableCollection<GPIOItemModel>();
                    break;
                case ItemOeprationEnum.ReSet:
                    break;
                default:
                    break;
            }
        }


        private ObservableCollection<GPIOItemModel> GetGPIOParaList(List<GPIOParamModel> list)
        {

            var gpio = _dataAccess.DataAccesser.Where(x => x.TypeName.Equals(SelectGPIO.GpioTypeModel.TypeName)
            && SelectGPIO.GpioTypeModel.Note.ToArray().Any(y => y.Equals(x.Value.ToString()))).OrderBy(x=>x.Value).Select(x => new GPIOItemModel(x, SelectGPIO.GpioTypeModel.Value)).ToList();
            if (gpio == null || gpio.Count == 0) return new ObservableCollection<GPIOItemModel>();
            var listM = list.FirstOrDefault(x => x.GPIONO == SelectGPIO.GpioTypeModel.Value);

            foreach (var t in gpio)
            {
                if (listM != null)
                {
                    t.IsChecked = false;
                    listM.GPIOParameter.BidirectionalMapper<ProGPIO>().SettingValue(t);
                }
                var cobmoItems = _dataAccess.DataAccesser.Where(x => x.TypeName.Equals(t.TypeName) && x.Id == t.Id).ToList();
                t.CobmoItems = JsonConvert.SerializeObject(cobmoItems.Count == 0 ? null : cobmoItems);
            }
            gpio.First().IsChecked = true;
            return new ObservableCollection<GPIOItemModel>(gpio);
        }

        /// <summary>
        /// 选中项改变逻辑
        /// </summary>
        /// <param name="data"></param>
        private void SelectChangeComboBox(GPIOItemModel data)
        {
            ProGPIO proGPIO = null;
            var arrayAll = JsonConvert.DeserializeObject<List<ComboxItemByte>>(data.CobmoItems);
            switch (data.DataGroup)
            {
                case "Ask_Info":
                case "Mute_sys":
                    break;
                case "CH_Vol":
                    arrayAll.FirstOrDefault(x => x.IsChecked).Value = (byte)_paramList.Where(x => x.Id == data.Id && x.ItemName == data.ItemName).ToList().Sum(x => x.SelectedByte);
                    break;
                case "Rx_Recall":
                    arrayAll.FirstOrDefault(x => x.IsChecked).Value = (byte)_paramList.Where(x => x.Id == data.Id && x.ItemName == data.ItemName).ToList().Sum(x => x.SelectedByte);
                    var G = Enum.GetValues(typeof(EnumGpio_DacRecall)).Cast<EnumGpio_DacRecall>();
                    var item = arrayAll.FirstOrDefault(x => x.IsChecked).Value;
                    if ((item & (ushort)EnumGpio_DacRecall.AuxRotation5_0) != 0)
                    {
                        foreach (var g in G)
                        {
                            if ((item & (ushort)g) == (ushort)g)
                            {
                                GpioModel.DetectDelay = ProGPIO.DefaultTimeFowardSwitch_AutoSelect[g];
                                break;
                            }
                        }
                    }
                    else
                    {
                        if ((item & (ushort)EnumGpio_DacRecall.Standard_Recall) != 0)
                            GpioModel.DetectDelay = 3500;
                    }
                    break;
                case  "CH_Mute":

                    var data1 = arrayAll.FirstOrDefault(x => x.IsChecked);
                    var idx = data.SelectedByte;

                    if (2*(idx+1)-1 == 7)
                    {
                        if (idx == 3)
                        {
                            arrayAll[0].IsChecked = arrayAll[1].IsChecked = arrayAll[2].IsChecked = arrayAll[3].IsChecked = false;
                            arrayAll[7].IsChecked = false;
                            if (arrayAll.FindIndex(0, s => s.Value == 0xFD) > -1)
                            {
                                arrayAll[1].IsChecked = true;
                                if (data1.Value != arrayAll[1].Value)
                                    data1.Value = arrayAll[1].Value;
                            }
                            else
                                if (data1.Value != 0)
                                data1.Value = 0;
                        }
                        data1.Value &= 0xFFF8;
                        if (data.IsChecked)
                        {
                            arrayAll[2 * (idx - 1) + 1].IsChecked = false;
                            arrayAll[2 * (idx + 1) - 1].IsChecked = false;
                            data1.Value &= 0xFFF0;
                        }
                    }
                    else
                    {
                        if (data.IsChecked)
                        {
                            arrayAll[3].IsChecked = false;
                            
                        }
                    }
                    proGPIO = JsonConvert.DeserializeObject<ProGPIO>(data.GPIOProParameter);
                    if (proGPIO != null)
                        proGPIO.DefaultMute = (ushort)(data1.Value == 0xC004?0x4000: data1.Value);
                    break;
                case "Sys_Mute":
                    var data2 = arrayAll.FirstOrDefault(x => x.IsChecked);
                    data2.Value = (byte)_paramList.Where(x => x.IsChecked && ((x.DataGroup.Equals("Sys_Mute"))) && x.ItemName == data.ItemName).Sum(x => x.SelectedByte);
                    proGPIO = JsonConvert.DeserializeObject<ProGPIO>(data.GPIOProParameter);
                    if (proGPIO != null)
                        proGPIO.DefaultMute = data2.Value;
                    break;
                case "CfMode_Cmd":
                    var data4 = arrayAll.FirstOrDefault(x => x.IsChecked);
                    data4.Value = (byte)_paramList.Where(x => x.Id == data.Id && x.ItemName == data.ItemName).ToList().Sum(x => x.SelectedByte);
                    break;
                default:
                    data.SelectedByte = _paramList.Where(x => x.Id == data.Id && x.ItemName == data.ItemName).ToList().Sum(x => x.SelectedByte);
                    break;
            }
            var paramModel = _GPIOParams.Where(x => x.GPIONO == data.GpioId).FirstOrDefault();
            proGPIO = proGPIO == null ? JsonConvert.DeserializeObject<ProGPIO>(paramModel.GPIOParameter) : proGPIO;
            paramModel.GPIOParameter = JsonConvert.SerializeObject(proGPIO);
            data.GPIOProParameter = paramModel.GPIOParameter;
            if (IsOn)
                HardwareDevices.Instance.mixer.I2cDevice.SetGPIOs(new GPIOBase(paramModel.GPIOParameter.BidirectionalMapper<ProGPIO>().GPIOValuesWrite()[0]));
        }
        private void SelectChangeTextBox(GPIOItemModel data)
        {
            var arrayAll = JsonConvert.DeserializeObject<List<ComboxItemByte>>(data.CobmoItems);
            arrayAll.FirstOrDefault(x => x.IsChecked).Value = (byte)_paramList.Where(x => x.Id == data.Id && x.ItemName == data.ItemName).ToList().Sum(x => x.SelectedByte);
            data.SelectedByte = _paramList.Where(x => x.IsChecked && ((x.DataGroup.Equals("TextLine"))) && x.ItemName == data.ItemName).Sum(x => x.SelectedByte);

            var paramModel = _GPIOParams.Where(x => x.GPIONO == data.GpioId).FirstOrDefault();
            var gpio = paramModel.GPIOParameter.BidirectionalMapper<ProGPIO>();
            paramModel.GPIOParameter = JsonConvert.SerializeObject(gpio);

            foreach (var item in _paramList.Where(item => item.ItemName == data.ItemName))
                item.GPIOProParameter = paramModel.GPIOParameter;
            if (IsOn)
                HardwareDevices.Instance.mixer.I2cDevice.SetGPIOs(new GPIOBase(gpio.GPIOValuesWrite()[0]));
        }

        private void SettingGPIOParam()
        {
            GPIOParamModel model = new GPIOParamModel();
            model.GPIONO = SelectGPIO.GpioTypeModel.Value;
            #region GPIOValue sort
            var _linked = _GPIOParams.Where(p => IsLinkedParam(p)).ToList();
             var _datas= _linked.Select(t => t.GPIOParameter.BidirectionalMapper<ProGPIO>()).ToList();
            bool flag = false;
            EnumGpioMute muteMode = 0;
            if (5 == model.GPIONO)//Conpression stereo Mode(ComPression)
            {
                flag = _datas.Any(d => (d.ProType.SubBytes()[1] == 0 || d.ProType.SubBytes()[1] == 0xF));
                if (flag == true)
                {
                    _datas.Select((d) => { d.ProType |= 0x11; d.ProType |= (short)(muteMode = EnumGpioMute.Sys_Mute); return d; }).ToList();
                }

            }
            else if (16 == model.GPIONO)  //Expansion stereo Mode(Expansion)
            {
                flag = _datas.Any(d => (d.ProType.SubBytes()[1] == 0 || d.ProType.SubBytes()[1] == 0xF));
                if (flag == true)
                {
                    _datas.Select(d => { d.ProType |= 0x00; d.ProType &= 0xF0; d.ProType |= (short)(muteMode = EnumGpioMute.Sys_Mute); return d; }).ToList();
                }
            }
            else if (23 == model.GPIONO)  //Direct stereo mode(SimpleMode)
            {
                flag = _datas.Any(d => (d.ProType.SubBytes()[1] == 0 || d.ProType.SubBytes()[1] == 0xF));
                if (flag == true)
                {
                    _datas.Select(d => { d.ProType |= 0x00; d.ProType |= (short)(muteMode = EnumGpioMute.Sys_Mute); return d; }).ToList();
                }
            }
            if (flag)
                for (int i = 0; i < _linked.Count; i++)
                    _linked[i].GPIOParameter = JsonConvert.SerializeObject(_datas[i]);

            #endregion
            foreach (var item in _paramList)
            {
                var names = item.GPIOParameter.Split(',');
                if (names.All(x => !item.GPIOProParameter.Contains(x))) return;
            }
            model.GPIOParameter = _paramList.FirstOrDefault().GPIOProParameter;
            if (model.GPIONO == 5)

            {
                var gpio = JsonConvert.DeserializeObject<ProGPIO>(model.GPIOParameter);
                gpio.ProType |= 17;
                gpio.ProType |= (short)muteMode;
                model.GPIOParameter = JsonConvert.SerializeObject(gpio);
            }
            if (model.GPIONO == 16)
            {
                var gpio = JsonConvert.DeserializeObject<ProGPIO>(model.GPIOParameter);
                gpio.ProType &= 0xF0;
                gpio.ProType |= (short)muteMode;
                model.GPIOParameter = JsonConvert.SerializeObject(gpio);
            }
            if (model.GPIONO == 23)

            {
                var gpio = JsonConvert.DeserializeObject<ProGPIO>(model.GPIOParameter);
                gpio.ProType |= (short)muteMode;
                model.GPIOParameter = JsonConvert.SerializeObject(gpio);
            }
            bool IsLinkedParam(GPIOParamModel p)
            {
                switch (model.GPIONO)
                {
                    case 5:
                        return p.GPIONO == 34;
                    case 16:
                        return (p.GPIONO == 35 || p.GPIONO == 36);
                    case 23:
                        return (p.GPIONO == 8 || p.GPIONO == 9 || p.GPIONO == 10);
                    default:
                        return true;
                }

            }
            model.GPIOParameter = model.GPIOParameter.Replace("0x0F13", "0x0C13");

            HardwareDevices.Instance.mixer.I2cDevice.SetGPIOs(new GPIOBase(model.GPIOParameter.BidirectionalMapper<ProGPIO>().GPIOValuesWrite()[0]));
            if (_GPIOParams.Any(x=>x.GPIONO==model.GPIONO))
            {

                var paramModel = _GPIOParams.First(x => x.GPIONO == model.GPIONO);
                paramModel.GPIOParameter = model.GPIOParameter;
            }
            else
            {

                _GPIOParams.Add(model);
            }
        }

        /// <summary>
        /// 硬件写入参数
        /// </summary>
        private void SettingGPIOParam_Web()
        {
          var gpio=  _GPIOParams.Where(t => t.GPIONO == SelectGPIO.GpioTypeModel.Value).Select(x => x.GPIOParameter.BidirectionalMapper<ProGPIO>()).FirstOrDefault();
          var g = gpio.GPIOValuesWrite()[0].Select(x => x.ToString()).ToArray();
          var str = $"*GPIO_LINE,{g[0]},{g[1]},{g[2]},{g[3]},{g[4]},{g[5]},{g[6]},{g[7]},{g[8]},{g[9]},{g[10]},{g[11]},{g[12]},{g[13]},{g[14]}";
          OtherCommand.Instance.Write(str);
        }


        /// <summary>
        /// 提取数值
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string ExtractNumbers(string input)
        {
            string pattern = @"\d+";
            MatchCollection matches = Regex.Matches(input, pattern);
            return string.Join("", matches.Cast<Match>().Select(m => m.Value));
        }





    }
}
