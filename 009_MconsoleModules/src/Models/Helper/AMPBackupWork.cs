using DevOperate;
using Mconsole.Services;
using PeltaNix.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TeltaRex.Helper;
using TeltaRex.Model;

namespace Mconsole.Modules.Models.Helper
{
    /// <summary>
    /// The amplifier backup of the backup dialog: the AMP blocks are read from the device into its
    /// message (Read), the chosen ones go to a file in the tool's amplifier format (AMPFileHelper,
    /// AMPConfigModel), and come back into the device's message and, each under its set code, to
    /// the device.
    /// </summary>
    public static class AMPBackupWork
    {
        static readonly PropertyInfo[] Blocks = typeof(AMPConfigModel).GetProperties().Where(p => p.IsDefined(typeof(FrameAttribute), true)).ToArray();

        /// <summary>The block names a backup can hold (the DevMess members of the same name).</summary>
        public static IEnumerable<string> BlockNames => Blocks.Select(p => p.Name);

        static readonly MethodInfo ReadBlock = typeof(AMPBackupWork).GetMethod(nameof(ReadAnswer), BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// Asks the device for each block under its get code, in turn on its link; each answer becomes
        /// the DevMess member of the same name. True once all have arrived; false when the device
        /// isn't linked or doesn't answer within wait ms.
        /// </summary>
        public static async Task<bool> Read(DevMess mess, DevRelatedInfo rel, int wait = 3000)
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            if (mess == null || link == null) return false;
            List<Task> answers = new List<Task>();
            foreach (PropertyInfo block in Blocks)
            {
                TaskCompletionSource<bool> answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                Action<object> apply = answer =>
                {
                    typeof(DevMess).GetProperty(block.Name).SetValue(mess, answer);
                    answered.TrySetResult(true);
                };
                if (!(bool)ReadBlock.MakeGenericMethod(block.PropertyType).Invoke(null, new object[] { link, rel, block.GetCustomAttribute<FrameAttribute>(true).GetFun, apply }))
                    return false;
                answers.Add(answered.Task);
            }
            Task all = Task.WhenAll(answers);
            return await Task.WhenAny(all, Task.Delay(wait)) == all;
        }

        /// <summary>One block's read, asked with a blank block of its type: the device's answer of that type is handed to apply.</summary>
        static bool ReadAnswer<T>(DevOperateRelevantMethod link, DevRelatedInfo rel, CFunIndex fun, Action<object> apply) where T : new() => link.ReadBack<T>(rel, new T(), fun, answer => apply(answer));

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
