/*
 * Reads the ChannelFunction rows that have an Identity and are marked for display from the device
 * list database, sorted by index; the object overload narrows them to one Identity, and the dialog
 * overload returns null.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.DAL
{
    public class ChannelFunctionDAL : IDataAccess<ChannelFunction>
    {
        public List<ChannelFunction> GetData()
        {
            List<ChannelFunction> ChannelFunction_DB = BaseDAL.GetData<ChannelFunction>("DeviceListDataBase.db", "ChannelFunction");//数据库操作类
            return ChannelFunction_DB.Where(p => p.Identity != null && p.IsDisplay==true).OrderBy(p=>p.index).ToList();
        }

        public List<ChannelFunction> GetData(object obj)
        {
            var data=GetData();
            // Convert.ToString gives an empty string for a null obj, so null matches only rows
            // whose Identity is empty.
            return data.Where(p => p.Identity == Convert.ToString(obj)).ToList();
        }

        public List<ChannelFunction> GetData(IDialogParameters obj)
        {
            return null;
        }
    }
}
