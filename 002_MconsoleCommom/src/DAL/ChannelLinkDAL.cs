/*
 * Loads channel link parameters from the device list database through BaseDAL, ordered by
 * SignalLinkType; the object overload keeps the rows for one DeviceName, and the dialog overload
 * returns null.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// 通道信号链路
    /// </summary>
    public class ChannelLinkDAL : IDataAccess<ChannelLinkParameter>
    {
        public List<ChannelLinkParameter> GetData()
        {
            return BaseDAL.GetData<ChannelLinkParameter>(BaseDAL.DataDBName, @"ChannelLinkParameter").OrderBy(p => p.SignalLinkType).ToList();
        }

        public List<ChannelLinkParameter> GetData(object obj)
        {
            // Each call re-reads the whole table before filtering by device.
            return GetData().Where(p=>p.DeviceName==Convert.ToString(obj)).ToList();
        }

        public List<ChannelLinkParameter> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
