using Prism.Mvvm;
#nullable enable
namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// 扬声器处理模块可用性状态
    /// </summary>
    public   class SpeakerModuleVisible:BindableBase
    {
        /// <summary>
        /// 通道开关
        /// </summary>
        bool _Comp = true;
        /// <summary>
        /// DEQ可用状态，true可用
        /// </summary>
        bool _deq = true;
        /// <summary>
        /// 输出模式
        /// </summary>
        bool _outMode = true;
        /// <summary>
        /// Limit可用状态
        /// </summary>
        bool _limit = true;

        /// <summary>
        /// 通道开关 
        /// </summary>
        public bool Comp { get => _Comp; set => SetProperty(ref _Comp, value); }
        /// <summary>
        /// DEQ可用状态，true可用
        /// </summary>
        public bool Deq { get => _deq; set => SetProperty(ref _deq, value); }
        /// <summary>
        /// 输出模式
        /// </summary>
        public bool OutMode { get => _outMode; set => SetProperty(ref _outMode, value); }
        /// <summary>
        /// Limit可用状态
        /// </summary>
        public bool Limit { get => _limit; set => SetProperty(ref _limit, value); }
    }
}
