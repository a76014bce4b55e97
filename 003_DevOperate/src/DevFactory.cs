/*
 * Holds one device's factory-level record: a version string, an array of presets with a parallel
 * array of their names, the current and boot preset indexes, and identity values. Every property
 * passes straight through to its field, with no validation and no change notification, so bound
 * views do not refresh when a value is assigned.
 */
namespace DevOperate
{
    public class DevFactory
    {
        private string _version;
        private DevArchive[] _presets;
        private string[] _presetNames;
        /// <summary>
        /// Neither preset index is checked against the length of Presets or PresetNames, and
        /// nothing keeps those two arrays the same length, so callers must do both.
        /// </summary>
        private uint _currentPreset;
        private uint _bootPreset;
        private string _devUint;
        private uint _proId;
        private DevAMPPara _ampPara;
        private ProDevName _devName;
        private ProFactoryName _factoryName;

        public string Version
        {
            get => _version;
            set => _version = value;
        }

        public DevArchive[] Presets
        {
            get => _presets;
            set => _presets = value;
        }

        public string[] PresetNames
        {
            get => _presetNames;
            set => _presetNames = value;
        }

        public uint CurrentPreset
        {
            get => _currentPreset;
            set => _currentPreset = value;
        }

        public uint BootPreset
        {
            get => _bootPreset;
            set => _bootPreset = value;
        }

        public string DevUint
        {
            get => _devUint;
            set => _devUint = value;
        }

        public uint ProId
        {
            get => _proId;
            set => _proId = value;
        }

        public DevAMPPara AMPPara
        {
            get => _ampPara;
            set => _ampPara = value;
        }

        public ProDevName DevName
        {
            get => _devName;
            set => _devName = value;
        }

        public ProFactoryName FactoryName
        {
            get => _factoryName;
            set => _factoryName = value;
        }
    }
}
