/*
 * Lets the user pick which connected devices to update. Opening lists every entry of the global
 * device list, all ticked. SelectCommand keeps the select-all box in step with the items,
 * ParamALLCommand copies the box onto every item, and OK returns the keys of the ticked items.
 */
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ToolModule.Models;

namespace ToolModule.ViewModels.Win
{
    public class SelectUpdateDeviceViewModel : WinBase
    {

        private DelegateCommand _paramALLCommand;
        public DelegateCommand ParamALLCommand => _paramALLCommand ?? new DelegateCommand(AllCheck);

        private DelegateCommand _selectCommand;
        public DelegateCommand SelectCommand => _selectCommand ?? new DelegateCommand(SelectAction);

        private bool _allSelect;
        public bool AllSelect
        {
            get { return _allSelect; }
            set { SetProperty(ref _allSelect, value); }
        }
        private ObservableCollection<ItemModel> _deviceList;
        public ObservableCollection<ItemModel> DeviceList
        {
            get { return _deviceList; }
            set { SetProperty(ref _deviceList, value); }
        }
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // Base runs first, so Title is set before the list is built.
            base.OnDialogOpened(parameters);
            DeviceList = new ObservableCollection<ItemModel>();
            foreach(var dev in TeltaRex.Global.Info.DeviceList)
            {
                var item = new ItemModel();
               
                // The label is number, dot, name: No 3 with DevName "Meter" gives "3.Meter". Key
                // carries the dictionary key back to OKClick.
                item.Name = dev.Value.No.ToString() + "." + dev.Value.DevName;
                item.Key = dev.Key;
                DeviceList.Add(item);
            }
            AllSelect = true;
            AllCheck();
        }
        private void SelectAction()
        {
            // Starts true, so an empty list also counts as all selected; one unticked item turns
            // it false.
            var isAll = true;
            foreach (var item in DeviceList)
            {
                if (!item.IsSelected)
                {
                    isAll = false;
                    break;
                }
            }
            AllSelect = isAll;
        }
        /// <summary>
        /// Copies the current AllSelect onto every item, whatever each item held before.
        /// </summary>
        private void AllCheck()
        {
            foreach (var item in DeviceList)
            {
                item.IsSelected = AllSelect;
            }
        }

        public override void OKClick(DialogParameters dp)
        {
            // The incoming parameters are replaced. The result holds only "UpdateDeviceList": the
            // selected keys in list order, or an empty list when nothing is ticked.
            dp = new DialogParameters();
            var selectedKeys = new List<string>();
            foreach (var item in DeviceList)
            {
                if (item.IsSelected)
                {
                    selectedKeys.Add(item.Key);
                }

            }
            dp.Add("UpdateDeviceList", selectedKeys);
            base.OKClick(dp);
        }
    }
}
