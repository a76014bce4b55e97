using System;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// 文件相关的的泛型操作类
    /// </summary>
    public interface IDevPresetOperated
    {
        /// <summary>
        /// 设备预设文件的导入
        /// </summary>
        /// <param name="key"></param>
        /// <param name="path"></param>
        void ExecutePreset(int index,string key);

        /// <summary>
        /// Imports report success through their bool result; the package export returns nothing.
        /// </summary>
        bool ImportPresetPackage(string key, string path);

        bool ImportPreset(string key, string path);

        void ExportPresetPackage( string key, string path);

        /// <summary>
        /// 取消
        /// </summary>
        void Cancel();
        /// <summary>
        /// Handlers receive two doubles and a flag with each progress update.
        /// </summary>
        event Action<double, double, bool> ProgressEvent;
        event Action TimeOutEvent;

        /// <summary>
        /// 预设导入成功后prism会通过发布订阅消息订阅(全局消息)来更新
        /// 而这个订阅消息导致了半导入状态的后续预设发生变化时,也会先触发
        /// 于是在ExecutePreset的执行函数中再立即更新,反而导致了错乱(预设更新在queue的末尾位置)
        /// 通过加入这个绑定消息,能解决这个问题![考虑消息订阅中加入特殊标志,使得发布订阅时消息得到指定响应? ]
        /// </summary>
        event Action PresetUpdateEvent;

        /// <summary>
        /// The device preset window's operations: save the device's settings as the slot the info
        /// names, recall a slot, clear all slots, reload the slots, and import or export the preset
        /// package (the slots' file) from or to a path.
        /// </summary>
        void Save(DevOperate.DevCacheInfo info);

        void Invoke(int index);

        void Reset();

        void Load();

        bool ImportPackage(string path, string filePath);

        bool ExportPackage(string path, string filePath);
    }
}
