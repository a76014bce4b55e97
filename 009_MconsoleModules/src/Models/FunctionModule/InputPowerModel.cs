/*
 * Holds one input channel's settings: phantom power, input mode and gain as device parameter
 * objects, plus the channel name, selection state, line/mic enable flags and the item list for a
 * combo box. Properties are plain field accessors, so none of them checks values or raises
 * notifications. The enable flags are not derived from InputMode here. ChangedEvent lets listeners
 * receive a string and this model.
 */
using DevOperate;
using Newtonsoft.Json;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 输入参数（幻象电源、驱动方式、增益）
    /// </summary>
    public class InputPowerModel : FunctionModelBase
    {
        bool _isSelected;
        ProChanel_Name_Set _chanel_Name;
        ProPhantomPower _proPhantomPower;
        ProInputMode _proInput;
        ProGain _gainValue;
        bool _isenableLine;
        bool _isenableMic;
        ObservableCollection<ComboxItemUInt> _cobList;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            // Stores the flag only; selecting or deselecting triggers nothing in this class.
            set  //控制选中状态
            {
                _isSelected = value;
            }
        }
        public ProChanel_Name_Set Chanel_Name { get => _chanel_Name; set => _chanel_Name = value; }

        /// <summary>
        /// 参数改变
        /// </summary>
        public event Action<string, InputPowerModel> ChangedEvent;
        /// <summary>
        /// 幻象电源
        /// </summary>
        public ProPhantomPower PhantomPower { get => _proPhantomPower; set => _proPhantomPower = value; }
        /// <summary>
        /// 驱动方式
        /// </summary>
        public ProInputMode InputMode { get => _proInput; set => _proInput = value; }
        /// <summary>
        /// 增益
        /// </summary>
        public ProGain GainValue { get => _gainValue; set => _gainValue = value; }

        /// <summary>
        /// Callers set IsEnabledLine and IsEnabledMic independently, and nothing here makes them
        /// exclusive.
        /// </summary>
        public bool IsEnabledLine { get => _isenableLine; set => _isenableLine = value; }

        public bool IsEnabledMic { get => _isenableMic; set => _isenableMic = value; }
        /// <summary>
        /// 数据容器
        /// </summary>
        public ObservableCollection<ComboxItemUInt> CobList { get => _cobList; set => _cobList = value; }
    }
}
