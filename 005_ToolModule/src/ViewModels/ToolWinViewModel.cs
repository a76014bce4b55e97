/*
 * Opens the tool window as a dialog and registers the devices passed to it. OnDialogOpened takes
 * shared view models from the container, starts the device menu's tool thread and applies the
 * optional dialog parameters. Each device in "DeviceList" goes through AddDevice, which opens a
 * connection. Only when that succeeds does it enter the device under one fresh key in the global
 * device list, the menu's tree, the send list and the network list. OnDialogClosed stops the
 * thread that opening started.
 */
using DevOperate;

using PeltaNix;
using TeltaRex;
using TeltaRex.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using ToolModule.Models;
using Prism.Services.Dialogs;
using ToolModule.ViewModels.Win;
using Prism.Ioc;
using ConnType = PeltaNix.Model.ConnType;

namespace ToolModule.ViewModels
{
    public class ToolWinViewModel : WinBase
    {
        private readonly IContainerProvider _containerProviders;
        public ToolWinViewModel(IContainerProvider containerProvider)
        {
            _containerProviders = containerProvider;
        }
        private DeviceMenuViewModel _toolVM;
        private HomeViewModel _home;
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            var toolvm = _containerProviders.Resolve<DeviceMenuViewModel>();
            // ?? keeps the instance from the first opening, so later openings reuse the same menu
            // and home view models and drop the newly resolved ones.
            _toolVM = _toolVM ?? toolvm;
            var home = _containerProviders.Resolve<HomeViewModel>();
            _home = _home ?? home;
            Global.SysParam.ExeType = 2;
            _toolVM.StartToolThread();
            if (parameters.ContainsKey("ConnSettingVisible"))
            {
                _toolVM.ConnSettingVisible = parameters.GetValue<bool>("ConnSettingVisible");
            }
            if (parameters.ContainsKey("AMPVisible"))
            {
                _home.AMPVisible = parameters.GetValue<bool>("AMPVisible");
            }
            if (parameters.ContainsKey("DeviceList"))
            {
                List<DevUpgradeInfoModel> infos = parameters.GetValue<List<DevUpgradeInfoModel>>("DeviceList");
                foreach (DevUpgradeInfoModel info in infos)
                {
                    // Every device in the list is tried; one whose connection fails is left out
                    // and no error is shown.
                    AddDevice(info);
                }
                // Set after all adds, so each node added in this call ends up selected.
                _toolVM.AllSelected = true;

                // With at least one entry, the first entry of the global list becomes the current
                // device; this may be a device added before this dialog opened.
                if (Global.Info.DeviceList.Count > 0)
                    Global.Info.CurrentDevice = Global.Info.DeviceList.FirstOrDefault().Value;
            }
            base.OnDialogOpened(parameters);
        }
        private void AddDevice(DevUpgradeInfoModel Info)
        {

            // A new GUID per call keys the DeviceInfo, the ConnHelper, the tree node and the
            // network info alike, so the same device added twice gets two separate entries.
            string key = Guid.NewGuid().ToString();
            var netInfo = Info.NetInfo;
            var item = new TeltaRex.Model.DeviceInfo()
            { Key = key, DevName = Info.DeviceName };


            // A connect type outside these four cases leaves connType as the new DeviceInfo set
            // it. Only network and data-return links copy IP and port into DevConnInfo.
            switch (Info.ConnType)
            {
                case Enum_ConnectType.Serial://串口
                    item.DevConnInfo.connType = ConnType.Serial;
                    break;
                case Enum_ConnectType.USB://USB
                    item.DevConnInfo.connType = ConnType.USB;
                    break;
                case Enum_ConnectType.Network://以太网
                    item.DevConnInfo.IP = netInfo.IP;
                    item.DevConnInfo.PortNo = netInfo.PortNo;
                    item.DevConnInfo.connType = ConnType.Net;
                    break;
                case Enum_ConnectType.DataReturn://数据回传
                    item.DevConnInfo.IP = netInfo.IP;
                    item.DevConnInfo.PortNo = netInfo.PortNo;
                    item.DevConnInfo.connType = ConnType.DataReturn;
                    break;


            }
            item.BaseMode = Info.BaseMode;
            // AutoId reads Nodes before this node is added, so in a loop each call sees the nodes
            // added by earlier calls.
            item.No = _toolVM.AutoId(_toolVM.Nodes);
            var conn = new ConnHelper(key, Global.DevConn.ReceivedFrameList);
            // The network fields and the serial settings below are set whatever the type; OpenConn
            // picks the link from connType.
            conn._IP = netInfo.IP;
            conn._netPort = (int)netInfo.PortNo;
            conn._locationIP = netInfo.LoactionIP;
            // A serial link opens the port and baud rate of the connection settings.
            conn._portName = Global.SysParam.SerialPortName;
            conn._budeRate = Global.SysParam.SerialPorteBaudRate;



            // On failure nothing is registered and conn is not kept.
            if (conn.OpenConn(item.DevConnInfo.connType))
            {
                Global.Info.DeviceList.TryAdd(key, item);
                var node = new TreeNode()
                {
                    Key = key,
                    IsSelected = true,
                    No = item.No,
                    DevName = Info.DeviceName,
                    ConnAddress = conn.GetConnName(),
                    Version = Info.Version
                };
                node.Select_Event += _toolVM.Node_Select_Event;
                _toolVM.Nodes.Add(node);
                Global.DevConn.SendFrameListAdd(key, conn);
                Global.Info.SysBaseInfo.DevNetListAdd(key, Info.NetInfo);

            }
        }
        public override void OKClick(DialogParameters dp)
        {
            base.OKClick(dp);
        }

        public override void OnDialogClosed()
        {
            // Pairs with the StartToolThread call in OnDialogOpened.
            _toolVM.StopToolThread();
            base.OnDialogClosed();
        }
    }
}
