using DevOperate;
using Mconsole.Services;
using PeltaNix.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TeltaRex.Helper;
using TeltaRex.Model;

namespace Mconsole.Modules.Models.Helper
{
    /// <summary>
    /// The amplifier backup of the backup dialog: the chosen AMP blocks of a device go to a file in
    /// the tool's amplifier format (AMPFileHelper, AMPConfigModel), and come back into the device's
    /// message and, each under its set code, to the device.
    /// </summary>
    public static class AMPBackupWork
    {
        static readonly PropertyInfo[] Blocks = typeof(AMPConfigModel).GetProperties().Where(p => p.IsDefined(typeof(FrameAttribute), true)).ToArray();

        /// <summary>The block names a backup can hold (the DevMess members of the same name).</summary>
        public static IEnumerable<string> BlockNames => Blocks.Select(p => p.Name);

        public static Tuple<bool, string> Export(DevMess mess, List<string> items, string path)
        {
            AMPConfigModel model = new AMPConfigModel();
            foreach (PropertyInfo block in Blocks)
                block.SetValue(model, items.Contains(block.Name) ? typeof(DevMess).GetProperty(block.Name).GetValue(mess) : null);
            bool ok = AMPFileHelper.Info.Export(model, path);
            return Tuple.Create(ok, ok ? "导出成功" : "导出失败");
        }

        /// <summary>
        /// Blocks the file doesn't hold stay as they are on the device.
        /// </summary>
        public static Tuple<bool, string> Import(DevMess mess, DevRelatedInfo rel, string path)
        {
            AMPConfigModel model;
            try
            {
                model = AMPFileHelper.Info.Import(path);
            }
            catch (Exception ex)
            {
                AppHelper.LogHelper.Info.AddLogStr(ex, AppHelper.LogLevel.Error);
                return Tuple.Create(false, "导入失败");
            }
            foreach (PropertyInfo block in Blocks)
            {
                object value = block.GetValue(model);
                if (value == null) continue;
                typeof(DevMess).GetProperty(block.Name).SetValue(mess, value);
                DevOperateRelevantMethod.Instance.SendBlock(rel, value, block.GetCustomAttribute<FrameAttribute>(true).SetFun);
            }
            return Tuple.Create(true, "导入成功");
        }
    }
}
