/*
 * Bindable state of the device type filter popup: an open flag, the type entries, checked entries
 * keyed by string and a filter icon status.
 */
using Mconsole.Controls.Crl;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.Meeting
{
    public class MeetingSiftInfo:BindableBase
    {

        bool _isPopupOpen;

        /// <summary>
        /// 筛选弹窗开启关闭状态
        /// </summary>
        public bool IsPopupOpen { get => _isPopupOpen; set => SetProperty(ref _isPopupOpen, value); }

        /// <summary>
        /// TypeList and CheckedList start null until they are assigned.
        /// </summary>
        ObservableCollection<ItemModel> _typelist;
        /// <summary>
        /// 设备类型列表
        /// </summary>
        public ObservableCollection<ItemModel> TypeList { get => _typelist; set => SetProperty(ref _typelist, value); }

        /// <summary>
        /// CheckedList is a plain Dictionary, so adding or removing entries raises no notification;
        /// only assigning a new dictionary does.
        /// </summary>
        Dictionary<string, ItemModel> _checkedList;

        /// <summary>
        /// 选中的设备型号筛选
        /// </summary>
        public Dictionary<string,ItemModel> CheckedList { get => _checkedList; set => SetProperty(ref _checkedList, value); }

        IconTypeEnum _siftStatus;
        /// <summary>
        /// 筛选状态
        /// </summary>
        public IconTypeEnum SiftStatus { get => _siftStatus; set => SetProperty(ref _siftStatus, value); }

        void Cancel()
        {
            IsPopupOpen = false;
        }



    }
}
