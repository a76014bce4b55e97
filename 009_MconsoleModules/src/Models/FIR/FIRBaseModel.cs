/*
 * Holds the bindable settings of an FIR chart view: a decibel mode text, a division count, step
 * and tick gains, the chart data, and two lists of integer choices for the tick gain pickers.
 * Every setter goes through Prism's SetProperty, which stores the value and raises PropertyChanged
 * only when it differs from the old one. Bound controls therefore refresh only on real changes.
 * The fields are independent, and no value is checked against another here.
 */
using System.Collections.ObjectModel;
using DevOperate;
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FIR
{
    public class FIRBaseModel : BindableBase
    {
        #region 成员变量
        private string _changeKey;
        private string _decibelModel;      // 分贝模式（f(dB)、f(dB,A)、f(dB,B)、f(dB,A*)、f(dB,B*)）
        private int _decCount;             // 分频点数
        private int _steptGain;            // 步进增益
        private int _minTickGain;          // 最小刻度增益
        private int _maxTickGain;          // 最大刻度增益
        private ObservableCollection<FIRChartModel> _FIRData;             // 曲线图容器绑定类型
        private ObservableCollection<ComboxItemInt> _minTickGainList;
        private ObservableCollection<ComboxItemInt> _maxTickGainList;
        #endregion

        #region 成员对象属性（Get|Set）
        public string ChangeKey { get { return _changeKey; } set { SetProperty<string>(ref this._changeKey, value); } }
        public string DecibelModel { get { return _decibelModel; } set { SetProperty(ref this._decibelModel, value); } }
        public int DecCount { get { return _decCount; } set { SetProperty(ref this._decCount, value); } }
        public int SteptGain { get { return _steptGain; } set { SetProperty(ref this._steptGain, value); } }
        public int MinTickGain { get { return _minTickGain; } set { SetProperty(ref this._minTickGain, value); } }
        public int MaxTickGain { get { return _maxTickGain; } set { SetProperty(ref this._maxTickGain, value); } }
        /// <summary>
        /// Assigning a new collection notifies bindings through this property. Adding or removing
        /// points inside the same collection is reported by the collection's own change events
        /// instead.
        /// </summary>
        public ObservableCollection<FIRChartModel> FIRData { get { return _FIRData; } set { SetProperty(ref this._FIRData, value); } }
        public ObservableCollection<ComboxItemInt> MinTickGainList { get { return _minTickGainList; } set { SetProperty(ref this._minTickGainList, value); } }
        public ObservableCollection<ComboxItemInt> MaxTickGainList { get { return _maxTickGainList; } set { SetProperty(ref this._maxTickGainList, value); } }
        #endregion
    }
}
