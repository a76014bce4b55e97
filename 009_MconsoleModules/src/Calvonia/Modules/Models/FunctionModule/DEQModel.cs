/*
 * Model for one DEQ channel. The channel name and the ProDeqModel collection go through the base
 * Changed, while selection, caption, row-state and chart properties only refresh bindings.
 */
using DevOperate;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FunctionModule;

namespace Calvonia.Modules.Models.FunctionModule
{
    public  class DEQModel : FunctionModelBase
    {

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged(nameof(IsSelected)); }
        }

        /// <summary>
        /// The channel key; CapText is the caption shown for it.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Key and CapText are plain auto-properties that raise no property change, so bindings do
        /// not see later assignments to them.
        /// </summary>
        public string CapText { get; set; }

        /// <summary>
        /// IsActive, IsActive2 and TitleColor go through SetProperty rather than Changed, so they
        /// never report to Changed. TitleColor starts as the string "Transparent".
        /// </summary>
        private bool _isActive, _isActive2;
        private string _titleColor = "Transparent";
        /// <summary>
        /// The row being edited, and the colour of its caption.
        /// </summary>
        public bool IsActive { get => _isActive; set => SetProperty(ref _isActive, value); }
        public bool IsActive2 { get => _isActive2; set => SetProperty(ref _isActive2, value); }
        public string TitleColor { get => _titleColor; set => SetProperty(ref _titleColor, value); }

        public event Action<string, DEQModel> ChangedEvent;

        private ProChanel_Name_Set _chanel_Name;
        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set
            {
                _chanel_Name = value;
                Changed(DevConstants.Channel_Name_Set,value);
                RaisePropertyChanged();
            }
        }

        private  ObservableCollection<ProDeqModel > _deq;

        public ObservableCollection <ProDeqModel > Deq
        {
            get { return _deq; }
            // Only replacing the whole collection runs this setter and the parameterless Changed.
            // Adding, removing or editing entries of the existing ObservableCollection does not.
            set { _deq = value;
                Changed();
                RaisePropertyChanged();
            }
        }

        private bool _isShowLine ;

        public bool IsShowLine
        {
            get { return _isShowLine; }
            set { _isShowLine = value; RaisePropertyChanged();}
        }

        private EQChartModel _EQChart;

        /// <summary>
        /// Assigning a new chart, like toggling IsShowLine, only notifies bindings.
        /// </summary>
        public EQChartModel EQChart
        {
            get { return _EQChart; }
            set { _EQChart = value; RaisePropertyChanged();}
        }
    }
}
