/*
 * Reads and writes a public member by name through reflection, preferring a property and falling
 * back to a public field of the same name.
 */
using System;
using System.Reflection;

namespace AppHelper
{
    /// <summary>
    /// 按名称读写对象的属性或公共字段
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// 集合添加元素的方法名
        /// </summary>
        public const string AddFuncName = "Add";

        /// <summary>
        /// 读取属性值，没有该属性时读取同名字段；都没有时返回 null
        /// </summary>
        public static object GetPropertyValue(object obj, string name)
        {
            // A null obj throws NullReferenceException here.
            var type = obj.GetType();
            var p = type.GetProperty(name);
            if (p != null)
                return p.GetValue(obj, null);
            return type.GetField(name)?.GetValue(obj);
        }

        /// <summary>
        /// 写入属性值，没有该属性时写入同名字段
        /// </summary>
        public static void SetProPertyValue(object obj, string name, object value)
        {
            var type = obj.GetType();
            var p = type.GetProperty(name);
            if (p != null)
            {
                // A read-only property ends the call without trying a field, so the value is
                // silently dropped.
                if (p.CanWrite)
                    p.SetValue(obj, value, null);
                return;
            }
            type.GetField(name)?.SetValue(obj, value);
        }

        /// <summary>
        /// 数组成员当前的元素个数，成员为 null 时为 0
        /// </summary>
        public static int GetArrayLength(object obj, string name)
        {
            // A missing member, or a value that is not an array, also gives 0.
            return (GetPropertyValue(obj, name) as Array)?.Length ?? 0;
        }
    }
}
