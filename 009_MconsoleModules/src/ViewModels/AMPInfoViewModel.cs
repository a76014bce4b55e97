using Mconsole.Modules.ViewModels.FunctionModule.AMP;

namespace Mconsole.Modules.ViewModels
{
    public class AMPInfoViewModel : AMPBaseModel
    {
        public AMPInfoViewModel() : base()
        {
        }

        /// <summary>
        /// Whether the limit values are shown.
        /// </summary>
        private bool _LimitVisible;
        /// <summary>
        /// 限值显示状态
        /// </summary>
        public bool LimitVisible
        {
            get { return _LimitVisible; }
            set { SetProperty(ref _LimitVisible, value); }
        }
    }
}
