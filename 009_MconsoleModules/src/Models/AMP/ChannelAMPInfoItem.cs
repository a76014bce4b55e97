/*
 * Bundles the data one channel row needs for display: the channel's amplifier info plus observable
 * collections of impedance and sensitivity entries. All three start as null until assigned, and
 * replacing any of them raises a property change. Adding or removing items inside a collection is
 * reported by the collection itself, not by this class.
 */
using DevOperat;
using DevOperate;

namespace Mconsole.Modules.Models.AMP
{
    /// <summary>
    /// 用于绘制界面展示的通道数据,设备问题集合，或者设备负载设置集合
    /// </summary>
    public partial class ChannelAMPInfoItem : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// amp信息
        /// </summary>
        private ChanAMPInfo _AMPInfo;
        public ChanAMPInfo AMPInfo
        {
            get { return _AMPInfo; }
            set
            {
                _AMPInfo = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///负载类型 array，ArrayAmp
        /// 是否负载阻抗集合 array amp
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ChanImpedanceParam> _Impedances;
        public System.Collections.ObjectModel.ObservableCollection<ChanImpedanceParam> Impedances
        {
            get { return _Impedances; }
            set
            {
                _Impedances = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// The property is spelled Sensitivitys, and bindings must use that exact name.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SensitivityModel> _Sensitivitys;
        /// <summary>
        /// 负载的灵敏度集合
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SensitivityModel> Sensitivitys
        {
            get { return _Sensitivitys; }
            set
            {
                _Sensitivitys = value;
                RaisePropertyChanged();
            }
        }
    }
}
