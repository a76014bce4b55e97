/*
 * Base for group control panels: a subclass supplies the current device by overriding CurDevRel
 * and CurMess, builds its data in CreateData and releases its event hookups in Dispose.
 */
using DevOperate;
using Mconsole.Commom.MVVM;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using System;

namespace Mconsole.Modules.ViewModels.Wins.Group.Crl
{
    public class CrlViewModelBase : RegionViewModelBase, IDisposable
    {
        protected IEventAggregator EventAggregator { get; private set; }

        public virtual void CreateData(IParameters parameter) { }
        public virtual void Dispose()
        {
        }

        #region  属性
        public virtual Enum_Channel_Type ChannelType { get; set; }
        /// <summary>
        /// DelayCrlViewModel uses this as the channel key into the device's delay store.
        /// </summary>
        protected virtual string guid { get; set; } = string.Empty;

        /// <summary>
        /// Null unless a subclass overrides it, so base code must not rely on a device.
        /// </summary>
        public virtual DevRelatedInfo CurDevRel { get => null; }
        public virtual DevMess CurMess { get => null; }
        #endregion

        #region 方法
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
