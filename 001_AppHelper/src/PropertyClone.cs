/*
 * Reflection helpers for copying data. ByteListAccess compiles and caches property setters, and
 * PropertyClone fills a new object from SetValueData pairs of a value expression and a setter.
 * MemoryHelper copies arrays, and OperationData compares them.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace AppHelper
{
    /// <summary>
    /// 按属性名取得类型 T 的属性赋值器(编译后缓存)
    /// </summary>
    public class ByteListAccess<T, TValue>
    {
        /// <summary>
        /// This field is static in a generic class, so each T and TValue pair keeps its own cache,
        /// keyed by property name.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Action<T, TValue>> _setters = new ConcurrentDictionary<string, Action<T, TValue>>();

        /// <summary>
        /// 返回给 name 属性赋值的委托；无此可写属性时抛出 ArgumentException
        /// </summary>
        public Action<T, TValue> GetAccess(string name)
        {
            // GetOrAdd may run the factory twice under contention but keeps one result. A failed
            // lookup throws and caches nothing, so each call with a bad name throws again.
            return _setters.GetOrAdd(name, n =>
            {
                PropertyInfo property = typeof(T).GetProperty(n);
                if (property == null || !property.CanWrite)
                    throw new ArgumentException(typeof(T).Name + " has no writable property " + n, nameof(name));
                var target = Expression.Parameter(typeof(T), "target");
                var value = Expression.Parameter(typeof(TValue), "value");
                // Convert lets an object TValue be unboxed into the property type: a boxed int 5
                // sets an int property, while a boxed long sent to an int property throws
                // InvalidCastException.
                var assign = Expression.Assign(Expression.Property(target, property), Expression.Convert(value, property.PropertyType));
                return Expression.Lambda<Action<T, TValue>>(assign, target, value).Compile();
            });
        }
    }

    /// <summary>
    /// 属性值类型不定时的赋值器
    /// </summary>
    public class ByteListAccess<T> : ByteListAccess<T, object>
    {
    }

    /// <summary>
    /// 一项复制：Value 读出源对象的属性值，Setter 把它写到新对象上
    /// </summary>
    public class SetValueData
    {
        public SetValueData(Expression value, Delegate setter)
        {
            Value = value;
            Setter = setter;
        }

        public Expression Value { get; }

        public Delegate Setter { get; }
    }

    /// <summary>
    /// 按给出的属性列表复制对象：未列出的属性保持新对象的默认值
    /// </summary>
    public static class PropertyClone
    {
        public static T Clone<T>(T source, params SetValueData[] values) where T : new()
        {
            if (source == null)
                return default(T);
            T target = new T();
            foreach (SetValueData data in values)
            {
                // Each Value expression is compiled on every call and must have no parameters, so
                // it has to capture the source object itself; source is only checked for null.
                object value = Expression.Lambda(Expression.Convert(data.Value, typeof(object))).Compile().DynamicInvoke();
                // Items run in array order, so a later item for the same property overwrites an
                // earlier one.
                data.Setter.DynamicInvoke(target, value);
            }
            return target;
        }
    }

    /// <summary>
    /// 数组复制
    /// </summary>
    public static class MemoryHelper
    {
        public static T[] Clone<T>(T[] source)
        {
            // Array.Clone is shallow: reference-type elements are shared with the source.
            return source == null ? null : (T[])source.Clone();
        }
    }

    /// <summary>
    /// 数据比较
    /// </summary>
    public static class OperationData
    {
        /// <summary>
        /// 两组数据是否相同(皆为 null 亦算相同)
        /// </summary>
        public static bool IsSameData(byte[] data1, byte[] data2)
        {
            if (data1 == null || data2 == null)
                return data1 == data2;
            // SequenceEqual checks the lengths and then each byte in order.
            return data1.SequenceEqual(data2);
        }
    }
}
