/*
 * Holds a matrix mode's bindable state: the matrix mix list, two channel name settings, the
 * selectable modes with the selected one, and a column count. Each setter goes through Prism's
 * SetProperty, which stores the value and raises PropertyChanged only when it differs from the
 * current one.
 */
using Mconsole.Commom.Models;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using DevOp = DevOperate;

namespace Mconsole.Modules.Models.AMP
{
    public class MatrixModeItem : BindableBase
    {
        /// <summary>
        /// Replacing a collection raises PropertyChanged, while adding or removing items is
        /// reported by the ObservableCollection itself.
        /// </summary>
        private ObservableCollection<MatrixMixModel> _matrixs ;
        private DevOp.ProChanel_Name_Set _channelNameA ;
        private DevOp.ProChanel_Name_Set _channelNameB ;
        private ObservableCollection<ComboxItemLangUint> _modeList ;
        private DevOp.ProWorkMode _selectedMode ;
        /// <summary>
        /// Defaults to 0 until a value is assigned.
        /// </summary>
        private int _columns;

        public ObservableCollection<MatrixMixModel> Matrixs
        {
            get => _matrixs;
            set => SetProperty(ref _matrixs, value);
        }
        public DevOp.ProChanel_Name_Set ChannelNameA
        {
            get => _channelNameA;
            set => SetProperty(ref
                _channelNameA, value);
        }
        public DevOp.ProChanel_Name_Set ChannelNameB
        {
            get => _channelNameB;
            set => SetProperty(ref
                _channelNameB,
                value);
        }
        public ObservableCollection<ComboxItemLangUint> ModeList
        {
            get => _modeList;
            set => SetProperty(ref _modeList, value);
        }

        public DevOp.ProWorkMode SelectedMode
        {
            get => _selectedMode;
            set => SetProperty(ref _selectedMode, value);
        }

        public int Columns
        {
            get => _columns;
            set => SetProperty(ref _columns, value);
        }

    }
}
