/*
 * Base model for device objects that keeps a per-type map from property names to their Link
 * parameters and copies changed values between linked objects by reflection. It also carries a
 * parameterless change notification and two named loggers. The second namespace holds the logger,
 * which prefixes each message with its name before passing it to LogHelper, and a helper that
 * assigns a value to a field by reference.
 */
using AppHelper;
using DevOperate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DevOperat
{
    [ComVisible(true)]
    public class ProBaseModel : DevBaseModel
    {
        /// <summary>
        /// Shared by all instances and threads, and filled once per concrete model type by
        /// params_dic.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Dictionary<string, object>> _linkParams = new ConcurrentDictionary<Type, Dictionary<string, object>>();

        /// <summary>
        /// 程序日志与联动日志
        /// </summary>
        protected static readonly ModelLog Logger = new ModelLog("Model");
        protected static readonly ModelLog LD = new ModelLog("Link");

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 联动对象
        /// </summary>
        public object LinkedObj { get; set; }

        /// <summary>
        /// 属性名 → 其 [Link] 联动参数(Enum_LinkParam)
        /// </summary>
        protected Dictionary<string, object> params_dic
        {
            get
            {
                // GetType() returns the runtime type, so each subclass gets its own entry.
                // Grouping by name keeps the first attribute when a name repeats, so ToDictionary
                // never meets a duplicate key.
                return _linkParams.GetOrAdd(GetType(), t => t.GetProperties()
                    .Select(p => new { p.Name, Link = p.GetCustomAttribute<LinkAttribute>() })
                    .Where(p => p.Link != null)
                    .GroupBy(p => p.Name)
                    .ToDictionary(g => g.Key, g => (object)g.First().Link.Param));
            }
        }

        /// <summary>
        /// 联动：param 所指属性在 linkObj 上与 oldObj 不同时，把 linkObj 的值赋给 target
        /// </summary>
        protected void SignalCompareAndLinkObj<T>(T target, T oldObj, T linkObj, string param)
        {
            // Looks the property up on the static type T, not on the runtime type. A missing or
            // read-only property, or a null linkObj, makes the call do nothing.
            PropertyInfo property = typeof(T).GetProperty(param);
            if (property == null || !property.CanWrite || linkObj == null)
                return;
            object value = property.GetValue(linkObj);
            // Values are compared with object.Equals on the boxed values. For example, an old
            // Enable of 0 and a linked Enable of 1 set target.Enable to 1, while equal values
            // leave target unchanged. A null oldObj always copies.
            if (oldObj == null || !Equals(property.GetValue(oldObj), value))
                property.SetValue(target, value);
        }

        public event Action<string> ChangedEvent;
        public void ChangedInvoke()
        {
            // Raises the event with a null argument; the check avoids a NullReferenceException
            // when nothing has subscribed.
            if (ChangedEvent != null) ChangedEvent(null);
        }

        public bool isEveentRegister()
        {
            return true;
        }
        public ProBaseModel()
        {
            Init();
        }

        void Init()
        {
        }
    }

}

namespace DevOperate
{
    /// <summary>
    /// 模型日志：写入程序日志(LogHelper)
    /// </summary>
    public sealed class ModelLog
    {
        private readonly string _name;

        public ModelLog(string name)
        {
            _name = name;
        }

        public void Info(string msg)
        {
            LogHelper.Info.AddLogStr(_name + ": " + msg, LogLevel.Info);
        }

        public void Error(string msg)
        {
            LogHelper.Info.AddLogStr(_name + ": " + msg, LogLevel.Error);
        }
    }

    /// <summary>
    /// 收到设备数据后，把属性值同步到其字段
    /// </summary>
    public static class Filter<T>
    {
        public static void Mid_Value(ref T field, T value)
        {
            field = value;
        }
    }
}
