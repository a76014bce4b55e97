using Mconsole.Modules.Models.Meeting;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calvonia.Modules.Models.Meeting
{
    public partial class MeetingDataBase
    {
        /// <summary>
        /// A host's display pairing: Single (单显示), shown alone, or Different (多显示), shown
        /// together with the other hosts.
        /// </summary>
        public enum PairMode
        {
            Single,
            Different,
        }

        /// <summary>A device's state as the management API reports it.</summary>
        public enum dev_status
        {
            offline,
            online,
        }

        private List<MeetingDevice> _deviceInfoList;

        /// <summary>The connected devices, read from the management API when first needed.</summary>
        protected List<MeetingDevice> deviceInfoList
        {
            get => _deviceInfoList ??= devManageAPI.ConnectedDevList();
            set => _deviceInfoList = value;
        }

        protected DevManageApi devManageAPI => DevManageApi.Instance;

        protected GlobalInfo globalInfo => GlobalInfo.Instance;

        /// <summary>The menu the view shows (Items).</summary>
        public ObservableCollection<MeetingMenuBase> MeetingMenuList
        {
            get => Items;
            set => Items = value;
        }
    }
}
