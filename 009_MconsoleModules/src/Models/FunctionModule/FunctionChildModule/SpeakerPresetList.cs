/*
 * Holds one row of a speaker preset tree for data binding: a parent row keeps its child rows in
 * ChannelList, each child being the same type, and IsParent marks which role a row plays. Only the
 * properties routed through SetProperty raise change notifications, while Index, IsParent and
 * ChanNO are plain auto-properties, so a bound view does not refresh when they change.
 */
using DevOperate;
using Mconsole.Commom;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FunctionModule.FunctionChildModule
{
    public class SpeakerPresetList : BindableBase
    {
        private int _no;
        private string _presetName;
        private bool _isLock;
        private bool _isExpanded;
        private int? _ComboIndex;

        public int Index { get; set; }
        public int No { get => _no; set => SetProperty(ref _no, value); }
        public string PresetName { get => _presetName; set => SetProperty(ref _presetName, value); }
        public bool IsLock { get => _isLock; set => SetProperty(ref _isLock, value); }
        public bool IsExpanded { get => _isExpanded; set => SetProperty(ref _isExpanded, value); }
        public bool IsParent { get; set; }
        public int ChanNO { get; set; }   // 通道序号,关联一一对应关系
        public int? ComboIndex { get => _ComboIndex; set => SetProperty(ref _ComboIndex, value); }  //预设值下拉框


        /// <summary>
        /// Subscribers receive the row itself as the argument, so one handler can serve every row
        /// in the tree.
        /// </summary>
        public event Action<SpeakerPresetList> IndexChange;

        private void IndexChangeInvoke()
        {
            IndexChange?.Invoke(this);
        }

        private ObservableCollection<SpeakerPresetList> _channelList;

        public ObservableCollection<SpeakerPresetList> ChannelList { get => _channelList; set => SetProperty(ref _channelList, value); }
    }
}
