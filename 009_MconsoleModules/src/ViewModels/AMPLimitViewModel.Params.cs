using DevOperate;
using Mconsole.Modules.Models.FunctionModule.AMP;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// What the limit rows are built from: the device's amplifier parameters (_dataProcessor), its
    /// type, and a control per parameter (ModelParam).
    /// </summary>
    public partial class AMPLimitViewModel
    {
        private AmpDataProcessor _processor;
        private bool _isQuickMute;
        private float _max_V;
        private Dictionary<string, float> _ampMaxDisplayDictionary;
        private Dictionary<string, int> _selectToggleButton;

        private AmpDataProcessor _dataProcessor => _processor ?? (_processor = new AmpDataProcessor(CurMess, CurDevRel));

        public string DevGuid => CurMess?.DevGuid;

        /// <summary>The amplifier's object type, which sets the rows it has.</summary>
        public int OBJ_TYPE => _dataProcessor.GetDeviceData<DevOperate.MessageDefine.AmpData>(DevOperate.MessageDefine.enumSubSystemType.AMP).ObjType;

        public bool IsQuickMute { get => _isQuickMute; set => SetProperty(ref _isQuickMute, value); }

        /// <summary>The device's parameters are locked.</summary>
        public bool DeviceEnableLock => Lock;

        public float Max_V { get => _max_V; set => SetProperty(ref _max_V, value); }

        /// <summary>The highest value shown per unit key ("V", "I", "gainmax").</summary>
        public Dictionary<string, float> AmpMaxDisplayDictionary { get => _ampMaxDisplayDictionary; set => SetProperty(ref _ampMaxDisplayDictionary, value); }

        /// <summary>The state of each row's sensitivity switch, by row name.</summary>
        public Dictionary<string, int> SelectToggleButton { get => _selectToggleButton; set => SetProperty(ref _selectToggleButton, value); }

        private AmpParamList ModelParam(params ParamModel[] pms)
        {
            return ModelParam(pms.ToList());
        }

        /// <summary>
        /// A control per parameter: a limit parameter (507, 509, 510, 512, or a mode-list entry
        /// AMP_P*) gets its entry's voltage control with the current beside it; any other one a
        /// plain control.
        /// </summary>
        private AmpParamList ModelParam(List<ParamModel> pms)
        {
            AmpParamList list = new AmpParamList();
            foreach (ParamModel pm in pms.Where(p => p != null))
            {
                if (pm.Index == 507 || pm.Index == 509 || pm.Index == 510 || pm.Index == 512 || (pm.Name?.StartsWith("AMP_P") ?? false))
                {
                    ParamModel voltage = pm.Index == 507 && pm.Data != null ? pm : LimitParam(507, pm);
                    list.Add(new VIEW_InputVoltage_Control681(voltage, LimitParam(509, pm)));
                }
                else
                    list.Add(new AmpParamView(pm));
            }
            return list;
        }

        private ParamModel LimitParam(int index, ParamModel pm)
        {
            return new ParamModel(index, _dataProcessor) { PostIndex = pm.PostIndex, IsHighSensitivity = pm.IsHighSensitivity, parmname = pm.parmname, maxvalue = pm.maxvalue, minvalue = pm.minvalue };
        }
    }
}
