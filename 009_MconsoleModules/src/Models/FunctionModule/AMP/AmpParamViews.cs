using DevOperate;
using DevOperate.MessageDefine;
using Mconsole.Services;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.Models.FunctionModule.AMP
{
    /// <summary>
    /// One control of an amplifier limit row: the parameters it shows (ParamModels) and the
    /// controls of each (InputViews).
    /// </summary>
    public class AmpParamView : BindableBase
    {
        private bool _visibility = true;

        public AmpParamView(params ParamModel[] pms)
        {
            ParamModels.AddRange(pms);
            foreach (ParamModel pm in pms)
                pm.Attach(this);
        }

        public List<ParamModel> ParamModels { get; } = new List<ParamModel>();

        public List<AmpParamView> InputViews { get; } = new List<AmpParamView>();

        public bool Visibility { get => _visibility; set => SetProperty(ref _visibility, value); }

        /// <summary>Shows the device's values again.</summary>
        public void SetOriginal()
        {
            RaisePropertyChanged(string.Empty);
        }
    }

    /// <summary>The controls of a limit row; a second row's controls can be added to it.</summary>
    public class AmpParamList : ObservableCollection<AmpParamView>
    {
        public void Add(AmpParamList views)
        {
            foreach (AmpParamView view in views)
                Add(view);
        }

        public void SetOriginal()
        {
            foreach (AmpParamView view in this)
                view.SetOriginal();
        }
    }

    public enum EType_InputVoltage_Control681
    {
        Voltage,
        Power
    }

    public class InputVoltageModel
    {
        public EType_InputVoltage_Control681 TypeMode { get; set; }
    }

    /// <summary>A voltage input: the parameter's value, under its unit key.</summary>
    public class VIEW_InputVoltageEx : AmpParamView
    {
        protected readonly ParamValue _value;

        public VIEW_InputVoltageEx(ParamValue value, params ParamModel[] pms) : base(pms)
        {
            _value = value;
        }

        public float Number
        {
            get => (float)_value.Value;
            set { _value.Value = value; RaisePropertyChanged(); }
        }

        public string InputVoltageUnitedType { get; set; } = "V";
    }

    /// <summary>
    /// The voltage limit of one entry of the mode list with its current and power limits beside it:
    /// ParamModels are the voltage and the current parameter, InputViews their controls.
    /// </summary>
    public class VIEW_InputVoltage_Control681 : VIEW_InputVoltageEx
    {
        private float _maxValue;

        public VIEW_InputVoltage_Control681(ParamModel voltage, ParamModel current)
            : base(voltage.Data.GetParamData(voltage.Index, voltage.PostIndex), voltage)
        {
            InputViews.Add(this);
            VIEW_InputElectricityAndPower_Control690 currentView = new VIEW_InputElectricityAndPower_Control690(current);
            ParamModels.Add(current);
            InputViews.Add(currentView);
        }

        public InputVoltageModel Model { get; } = new InputVoltageModel { TypeMode = EType_InputVoltage_Control681.Voltage };

        public float MaxValue { get => _maxValue; set => SetProperty(ref _maxValue, value); }

        public void SetValue(float value)
        {
            Number = value;
        }

        public void SetMaxValue(float value)
        {
            MaxValue = value;
        }
    }

    /// <summary>The current limit of one entry of the mode list.</summary>
    public class VIEW_InputElectricityAndPower_Control690 : AmpParamView
    {
        private readonly ParamValue _value;

        public VIEW_InputElectricityAndPower_Control690(ParamModel current) : base(current)
        {
            _value = current.Data.GetParamData(current.Index, current.PostIndex);
        }

        public float ElecLimitValue
        {
            get => (float)_value.Value;
            set { _value.Value = value; RaisePropertyChanged(); }
        }
    }

    public class AmpDeviceInfo
    {
        public HashSet<enumDeviceFeature> Features { get; } = new HashSet<enumDeviceFeature>();

        public bool GetFeature(enumDeviceFeature feature) => Features.Contains(feature);
    }

    /// <summary>
    /// The amplifier parameters of a device over its mode list (AMP_V_I_P_Upper): 507 is an entry's
    /// voltage limit, 509 its current, 510 its power and 512 its impedance; a change goes to the
    /// device as the whole list (AMP_V_I_P). Parameters with no block of their own (the gains 508,
    /// the range) are kept here.
    /// </summary>
    public class AmpDataProcessor : IParamData
    {
        private readonly DevMess _mess;
        private readonly DevRelatedInfo _rel;
        private readonly Dictionary<string, double> _kept = new Dictionary<string, double>();
        private readonly Dictionary<enumSubSystemType, object> _subSystems = new Dictionary<enumSubSystemType, object>();

        public AmpDataProcessor(DevMess mess, DevRelatedInfo rel)
        {
            _mess = mess;
            _rel = rel;
        }

        public AmpDeviceInfo DeviceInfo { get; } = new AmpDeviceInfo();

        public T GetDeviceData<T>(enumSubSystemType type) where T : class, new()
        {
            if (!_subSystems.TryGetValue(type, out object data))
                _subSystems[type] = data = new T();
            return (T)data;
        }

        private AMP_V_I_P_Upper Entry(int post) => _mess?.AMP_V_I_P_Upper?.ElementAtOrDefault(post);

        public ParamValue GetParamData(int index, int PostIndex = 0)
        {
            return new ParamValue(() => Get(index, PostIndex), v => Set(index, PostIndex, v));
        }

        /// <summary>OutMode is the first entry's output mode; other names are kept here.</summary>
        public ParamValue GetParamData(string name)
        {
            if (name == "OutMode")
                return new ParamValue(() => Entry(0)?.OutMode ?? 0, v => { if (Entry(0) is AMP_V_I_P_Upper e) { e.OutMode = (byte)v; Send(); } });
            return new ParamValue(() => _kept.TryGetValue(name, out double v) ? v : 0, v => _kept[name] = v);
        }

        public AmpNewLibModel GetNewLibData(int index, int postIndex)
        {
            AMP_V_I_P_Upper e = Entry(postIndex);
            return e == null ? null : new TLVP { Id = postIndex, TypeValue = e.Workmode, V = new TLVValue { Status = e.On_Off.ToString() } };
        }

        /// <summary>The library entry of the mode list's entry postIndex.</summary>
        public T GetNewLibData<T>(string lib, int channel, int postIndex, int sub, string name) where T : AmpNewLibModel, new()
        {
            AMP_V_I_P_Upper e = Entry(postIndex);
            return new T { Id = postIndex, TypeValue = e?.Workmode ?? -1 };
        }

        private double Get(int index, int post)
        {
            AMP_V_I_P_Upper e = Entry(post);
            switch (index)
            {
                case 507: return e?.Voltage_Upper ?? 0;
                case 509: return e?.Current_Upper ?? 0;
                case 510: return e?.Power_Upper ?? 0;
                case 512: return e?.Impedance ?? 0;
            }
            return _kept.TryGetValue(index + "|" + post, out double v) ? v : 0;
        }

        private void Set(int index, int post, double value)
        {
            AMP_V_I_P_Upper e = Entry(post);
            switch (index)
            {
                case 507: if (e == null) return; e.Voltage_Upper = (float)value; break;
                case 509: if (e == null) return; e.Current_Upper = (float)value; break;
                case 510: if (e == null) return; e.Power_Upper = (float)value; break;
                case 512: if (e == null) return; e.Impedance = (float)value; break;
                default: _kept[index + "|" + post] = value; return;
            }
            Send();
        }

        private void Send()
        {
            DevOperateRelevantMethod.Instance?.SendBlock(_rel, _mess.AMP_V_I_P_Upper, CFunIndex.AMP_V_I_P);
        }
    }
}
