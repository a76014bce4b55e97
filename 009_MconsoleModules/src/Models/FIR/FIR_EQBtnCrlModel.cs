/*
 * Holds the state of a row of step buttons for an EQ control: the button collection, the selected
 * button, gain limits, decimal places, a decibel mode string and a step value. Each setter calls
 * SetProperty and then RaisePropertyChanged under the same name. A changed value therefore raises
 * PropertyChanged twice, and an unchanged assignment still raises it once.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FIR
{
    public class FIR_EQBtnCrlModel : BindableBase
    {
        /// <summary>
        /// 步长按钮
        /// </summary>
        private ObservableCollection<FIR_EQBtnModel> _btnList;
        /// <summary>
        /// Replacing the collection notifies bindings; adding or removing buttons inside it is
        /// reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<FIR_EQBtnModel> BtnList
        {
            set
            {
                SetProperty(ref _btnList, value);
                RaisePropertyChanged("BtnList");
            }
            get { return _btnList; }
        }

        //当前选中按钮
        private FIR_EQBtnModel _selectBtn;

        /// <summary>
        /// Nothing here checks that the selected button belongs to BtnList or that it is non-null.
        /// </summary>
        public FIR_EQBtnModel SelectBtn
        {
            set
            {
                SetProperty(ref _selectBtn, value);
                RaisePropertyChanged("SelectBtn");
            }
            get { return _selectBtn; }
        }

        /// <summary>
        /// 最小步长增益
        /// </summary>
        private int _minTickGain;

        public int MinTickGain
        {
            set
            {
                SetProperty(ref _minTickGain, value);
                RaisePropertyChanged("MinTickGain");
            }
            get { return _minTickGain; }
        }


        /// <summary>
        /// 最大步长增益
        /// </summary>
        private int _maxTickGain;

        /// <summary>
        /// No check in this class keeps MaxTickGain at or above MinTickGain; callers must keep that
        /// order.
        /// </summary>
        public int MaxTickGain
        {
            set
            {
                SetProperty(ref _maxTickGain, value);
                RaisePropertyChanged("MaxTickGain");
            }
            get { return _maxTickGain; }
        }

        /// <summary>
        /// 小数点
        /// </summary>
        private int _decCount;
        public int DecCount
        {
            set
            {
                SetProperty(ref _decCount, value);
                RaisePropertyChanged("DecCount");
            }
            get { return _decCount; }
        }



        /// <summary>
        /// dB参考模型.   abs or 10log10  or 20log10
        /// </summary>
        private string _decibelModel;

        /// <summary>
        /// Stored as free text, so any value outside the three listed modes is accepted here.
        /// </summary>
        public string DecibelModel
        {
            set
            {
                SetProperty(ref _decibelModel, value);
                RaisePropertyChanged("DecibelModel");
            }
            get { return _decibelModel; }
        }


        /// <summary>
        /// 递减步长值
        /// </summary>
        private int _steptGain;

        public int SteptGain
        {
            set
            {
                SetProperty(ref _steptGain, value);
                RaisePropertyChanged("SteptGain");
            }
            get { return _steptGain; }
        }
    }
}
