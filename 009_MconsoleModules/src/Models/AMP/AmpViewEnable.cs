/*
 * Carries two bindable flags, V70 and V100, which both start as true and, per the class summary,
 * mark whether each sync setting in the AMP settings view is enabled. Each setter stores the value
 * and raises a change notice on every assignment.
 */
namespace Mconsole.Modules.Models.AMP
{
    /// <summary>
    /// AMP配置界面中的协会的设置是否启用标记，用于库更新后 控制切换设备时进行设置
    /// 初始化为true,如果AMP设置界面启用了该设置，也要关闭
    /// </summary>
    public class AmpViewEnable : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// 用于标记v70同步设置是否启用
        /// </summary>
        private bool _V70 = true;
        public bool V70
        {
            get { return _V70; }
            set
            {
                _V70 = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 用于标记v100同步设置是否启用
        /// </summary>
        private bool _V100 = true;
        public bool V100
        {
            get { return _V100; }
            set
            {
                _V100 = value;
                RaisePropertyChanged();
            }
        }
    }
}
