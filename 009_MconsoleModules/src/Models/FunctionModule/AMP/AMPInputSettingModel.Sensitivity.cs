namespace Mconsole.Modules.Models.FunctionModule.AMP
{
    /// <summary>
    /// An input's place among the device's parameters (SDK_Guid, module and parameter address and
    /// name), its sensitivity value and switches, its input mode and its lock.
    /// </summary>
    public partial class AMPInputSettingModel
    {
        private float _value;
        private bool _sensitivity;
        private bool _sensitivity1;
        private bool _lockChecked;

        public string SDK_Guid { get; set; }

        public int ModuleAddr { get; set; }

        public int ParamAddr { get; set; }

        public string ModuleName { get; set; }

        public float Value { get => _value; set => SetProperty(ref _value, value); }

        /// <summary>Low sensitivity (value 0) is on.</summary>
        public bool Sensitivity { get => _sensitivity; set => SetProperty(ref _sensitivity, value); }

        /// <summary>High sensitivity (value not 0) is on.</summary>
        public bool Sensitivity1 { get => _sensitivity1; set => SetProperty(ref _sensitivity1, value); }

        public uint Mode => InputMode?.InputMode?.Mode ?? 0;

        public bool LockChecked { get => _lockChecked; set => SetProperty(ref _lockChecked, value); }
    }
}
