using DevOperate;
using Mconsole.Modules.Models.Meeting;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Calvonia.Modules.Models.Meeting
{  /// <summary>
   /// 会议基础数据类
   /// </summary>
    public partial class MeetingDataBase : BindableBase
    {
        private ObservableCollection<MeetingMenuBase> _items;

        /// <summary>
        /// Both properties read CSysMess on each access, so they always follow
        /// the device that is current at that moment.
        /// </summary>
        public DevMess CurMess => CSysMess.CurMess;
        public DevRelatedInfo CurDevRel => CSysMess.CurDevRel;
        public ObservableCollection<MeetingMenuBase> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        /// <summary>
        /// Empty by default; derived meeting data overrides it to reload texts for the given
        /// language.
        /// </summary>
        public virtual void LanguageSwitching(string Lang)
        {

        }
    }
}
