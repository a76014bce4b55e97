/*
 * Copies values between objects and a flat Dictionary<string, object> keyed by property path,
 * using reflection. The PersetFileToObject overloads read entries into an object's writable
 * properties. ObjectAddDict and ObjectToKeyValue go the other way and write property values out as
 * entries. A key is a prefix plus the property name, and the indexed overloads add a row suffix,
 * so property Qty at index 2 under prefix "Items." becomes "Items.Qty[2]". Nested collections are
 * walked by recursion: IsListType decides which properties count as collections, and ObjToVlue
 * converts raw entries to each property's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace AppHelper
{
    /// <summary>
    /// Holds no state; every member is static and acts only on the object and dictionary passed to
    /// it.
    /// </summary>
    public class WebPersetHelper
  {
        /// <summary>
        /// 转换文件为对象
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PersetFileToObject(object obj, Dictionary<string, object> dict, int index, string key = "")
        {
            // Starts true and becomes false when any plain property has no matching key; the
            // remaining properties are still filled.
            var result = true;
            Type t = obj.GetType();
            // Only properties with a setter take part, so read-only properties are neither read
            // from the dictionary nor counted against the result.
            var ps = t.GetProperties().Where(p => p.CanWrite).ToList();
            foreach (var p in ps)
            {
                // Properties marked with ReflectionPersetTableNameAttribute are treated as nested
                // tables; all others are filled directly from a single dictionary entry.
                var attributes = p.GetCustomAttributes(false).Where(a => a is ReflectionPersetTableNameAttribute).ToList();
                if (attributes.Count() == 0)
                {
                    // For key "" and index 2, property Name is read from "Name[2]"; the raw value
                    // goes through ObjToVlue, which yields null when conversion fails.
                    if (dict.ContainsKey(key + p.Name + "[" + index + "]"))
                        p.SetValue(obj, ObjToVlue(p.PropertyType, dict[key + p.Name + "[" + index + "]"]));
                    else
                        result = false;
                }
                else
                {
                    // The property's own type is instantiated, so it needs a public parameterless
                    // constructor, and its add method is looked up by the name held in
                    // ReflectionHelper.AddFuncName.
                    var list = Activator.CreateInstance(p.PropertyType);
                    var addMethod = p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == ReflectionHelper.AddFuncName);
                    if (attributes[0] is ReflectionPersetTableNameAttribute)
                    {

                        // For a collection property, the candidate children are this object's
                        // properties whose names begin with the property name and a dot; otherwise
                        // they are the properties whose types share this type's namespace. Only
                        // the first candidate is probed below.
                        var childProps = IsListType(p.PropertyType) ? ps.Where(pp => pp.Name.StartsWith(p.Name + ".")).ToList() : ps.Where(prop => prop.PropertyType.Namespace == t.Namespace).ToList();

                        // A nested element is built only when the first child's key exists for
                        // this index, e.g. "Items.Qty[2]" for a collection named Items whose first
                        // child is Qty.
                        if (IsListType(p.PropertyType) ? dict.ContainsKey(p.Name + "." + childProps[0].Name + "[" + index + "]") : dict.ContainsKey(childProps[0].Name + "[" + index + "]"))
                        {
                            // For a collection the element type is its first generic argument, so
                            // List<Line> yields a new Line.
                            var element = Activator.CreateInstance(IsListType(p.PropertyType) ? p.PropertyType.GetGenericArguments()[0] : p.PropertyType);

                            // The prefix passed down is the property name and a dot, without the
                            // outer key, and the nested call's boolean result is not used here.
                            PersetFileToObject(element, dict, index, (IsListType(p.PropertyType) ? p.Name + "." : p.Name + "."));


                            // Each call adds at most one element, the one for the given index.
                            addMethod.Invoke(list, new object[] { element });
                        }


                    }
                    // Only collection properties are assigned here; other table properties keep
                    // their current value.
                    if (IsListType(p.PropertyType))
                        p.SetValue(obj, list);
                }
            }

            // True only when every plain writable property had a key for this index.
            return result;
        }

        /// <summary>
        /// 转换文件为对象
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PersetFileToObject(object obj, Dictionary<string, object> dict, string key = "")
        {
            // Same walk as the indexed overload, but keys carry no row suffix, so property Name
            // under prefix "Items." is read from "Items.Name".
            var result = true;
            Type t = obj.GetType();
            var ps = t.GetProperties().Where(p => p.CanWrite).ToList();
            foreach (var p in ps)
            {
                var attributes = p.GetCustomAttributes(false).Where(a => a is ReflectionPersetTableNameAttribute).ToList();
                if (attributes.Count() == 0)
                {
                    if (dict.ContainsKey(key + p.Name))
                        p.SetValue(obj, ObjToVlue(p.PropertyType, dict[key + p.Name]));
                    else
                        result = false;
                }
                else
                {
                    var list = Activator.CreateInstance(p.PropertyType);
                    var addMethod = p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == ReflectionHelper.AddFuncName);
                    if (attributes[0] is ReflectionPersetTableNameAttribute)
                    {

                        var childProps = IsListType(p.PropertyType) ? ps.Where(pp => pp.Name.StartsWith(p.Name + ".")).ToList() : ps.Where(prop => prop.PropertyType.Namespace == t.Namespace).ToList();

                        if (IsListType(p.PropertyType) ? dict.ContainsKey(p.Name + "." + childProps[0].Name) : dict.ContainsKey(childProps[0].Name))
                        {
                            var element = Activator.CreateInstance(IsListType(p.PropertyType) ? p.PropertyType.GetGenericArguments()[0] : p.PropertyType);

                            // No index is passed, so recursion stays within this non-indexed
                            // overload.
                            PersetFileToObject(element, dict, (IsListType(p.PropertyType)? p.Name + "." : p.Name+ "."));


                            addMethod.Invoke(list, new object[] { element });
                        }


                    }
                    if (IsListType(p.PropertyType))
                        p.SetValue(obj, list);
                }
            }

            return result;
        }

        /// <summary>
        /// 转换文件为对象
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PersetFileToObject<T>(T obj, Dictionary<string, object> dict, int index, out bool result, string key = "") where T : new()
        {
            // Same walk as the first overload, but the outcome comes back through result.
            result = true;
            Type t = obj.GetType();
            var ps = t.GetProperties().Where(p => p.CanWrite).ToList();
            foreach (var p in ps)
            {
                var attributes = p.GetCustomAttributes(false).Where(a => a is ReflectionPersetTableNameAttribute).ToList();
                if (attributes.Count() == 0)
                {
                    if (dict.ContainsKey(key + p.Name + "[" + index + "]"))
                        p.SetValue(obj, ObjToVlue(p.PropertyType, dict[key + p.Name + "[" + index + "]"]));
                    else
                        result = false;
                }
                else
                {
                    var list = Activator.CreateInstance(p.PropertyType);
                    var addMethod = p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == ReflectionHelper.AddFuncName);
                    if (attributes[0] is ReflectionPersetTableNameAttribute)
                    {
                        // Properties whose type is exactly T are dropped before the child
                        // candidates are chosen.
                        var otherProps = ps.Where(typed => typed.PropertyType != typeof(T)).ToList();
                        var childProps = IsListType(p.PropertyType) ? otherProps.Where(pp => pp.Name.StartsWith(p.Name + ".")).ToList() : otherProps.Where(prop => prop.PropertyType.Namespace == t.Namespace).ToList();

                        if (IsListType(p.PropertyType) ? dict.ContainsKey(p.Name + "." + childProps[0].Name + "[" + index + "]") : dict.ContainsKey(childProps[0].Name + "[" + index + "]"))
                        {
                            var element = Activator.CreateInstance(IsListType(p.PropertyType) ? p.PropertyType.GetGenericArguments()[0] : p.PropertyType);

                            // The nested call writes its own outcome into result, replacing any
                            // false set by earlier properties; because element is typed object, T
                            // is object inside that call.
                            PersetFileToObject(element, dict, index, out result, (IsListType(p.PropertyType) ? p.Name + "." : p.Name + "."));


                            addMethod.Invoke(list, new object[] { element });
                        }


                    }
                    if (IsListType(p.PropertyType))
                        p.SetValue(obj, list);
                }
            }


        }

        /// <summary>
        /// 转换对象为文件格式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ObjectAddDict(object obj, Dictionary<string, object> dict, int index, string key = "")
        {
            // Writes each non-null property value under key+Name+"[index]", replacing an existing
            // entry; null values add no entry.
            Type t = obj.GetType();
            // All public properties are read here, unlike ObjectToKeyValue, which takes only
            // writable ones.
            foreach (var p in t.GetProperties())
            {
                var val = p.GetValue(obj, null);
                if (val != null)
                {
                    if (IsListType(p.PropertyType))
                    {
                        var addMethod = p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == ReflectionHelper.AddFuncName);
                        if (addMethod != null)
                        {
                            // The count comes from the type's get_Count accessor and elements are
                            // read through System.Collections.IList, so the collection must
                            // implement that interface.
                            var count = (int)p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == "get_Count").Invoke(val, new object[] { });
                            for (int i = 0; i < count; i++)
                            {
                                // Every element is written with the same index, so for a two-item
                                // Items list the key "Items.Qty[0]" ends up holding the second
                                // item's Qty.
                                ObjectAddDict(((System.Collections.IList)val)[i], dict, index, key + p.Name + ".");
                            }
                        }
                    }
                    // The collection object itself is also stored, under a key such as "Items[0]",
                    // after its elements.
                    if (dict.ContainsKey(key + p.Name + "[" + index + "]"))
                        dict[key + p.Name + "[" + index + "]"] = val;
                    else
                        dict.Add(key + p.Name + "[" + index + "]", val);
                }
            }
        }

        /// <summary>
        /// 转换对象为文件格式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ObjectAddDict(object obj, Dictionary<string, object> dict, string key = "")
        {
            // Keys carry no row suffix here, so the same property of different collection elements
            // shares one entry and the last element written wins.
            Type t = obj.GetType();
            foreach (var p in t.GetProperties())
            {
                var val = p.GetValue(obj, null);
                if (val != null)
                {
                    if (IsListType(p.PropertyType))
                    {
                        var addMethod = p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == ReflectionHelper.AddFuncName);
                        if (addMethod != null)
                        {
                            var count = (int)p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == "get_Count").Invoke(val, new object[] { });
                            for (int i = 0; i < count; i++)
                            {
                                ObjectAddDict(((System.Collections.IList)val)[i], dict, key + p.Name + ".");
                            }
                        }
                    }
                    if (dict.ContainsKey(key + p.Name))
                        dict[key + p.Name] = val;
                    else
                        dict.Add(key + p.Name, val);
                }
            }
        }

        /// <summary>
        /// 转换对象为文件格式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ObjectToKeyValue(object obj, Dictionary<string, object> dict, int index, string key = "")
        {
            // Works like the indexed ObjectAddDict, except that only properties with a setter are
            // written, the same set PersetFileToObject reads back.
            Type t = obj.GetType();
            var ps = t.GetProperties().Where(p => p.CanWrite).ToList();
            foreach (var p in ps)
            {
                var val = p.GetValue(obj, null);
                if (val != null)
                {
                    if (IsListType(p.PropertyType))
                    {
                        var addMethod = p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == ReflectionHelper.AddFuncName);
                        if (addMethod != null)
                        {
                            var count = (int)p.PropertyType.GetMethods().FirstOrDefault(m => m.Name == "get_Count").Invoke(val, new object[] { });
                            for (int i = 0; i < count; i++)
                            {
                                ObjectToKeyValue(((System.Collections.IList)val)[i], dict, index, key + p.Name + ".");
                            }
                        }
                    }
                    if (dict.ContainsKey(key + p.Name + "[" + index + "]"))
                        dict[key + p.Name + "[" + index + "]"] = val;
                    else
                        dict.Add(key + p.Name + "[" + index + "]", val);
                }
            }
        }

        /// <summary>
        /// Treats a type as a collection when it is generic and its properties include at least one
        /// readable, one writable, one with a public getter, one of a serializable type and one
        /// without JsonIgnore. These may all be different properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsListType(Type type)
        {
            var result = type.IsGenericType;
            if (!result)
                return false;
            var ps = type.GetProperties();
            // List<T> passes these checks through its read-write Capacity, while Nullable<int>
            // fails because HasValue and Value are read-only.
            result &= ps.FirstOrDefault(p => p.CanRead) != null;
            result &= ps.FirstOrDefault(p => p.CanWrite) != null;
            result &= ps.FirstOrDefault(p => p.GetGetMethod() != null) != null;
            result &= ps.FirstOrDefault(p => p.PropertyType.IsSerializable) != null;
            result &= ps.FirstOrDefault(p => !p.IsDefined(typeof(JsonIgnoreAttribute), false)) != null;
            return result;
        }

        /// <summary>
        /// Converts a raw dictionary value to the target property type: string, int, bool and
        /// DateTime have their own cases, and every other type goes through Convert.ChangeType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ObjToVlue(Type type, object data)
        {
            if (data == null)
                return null;
            // Any exception during conversion is caught and null returned, so "abc" for an int
            // property yields null rather than an error.
            try
            {
                if (type == typeof(System.String))
                {
                    return data.ToString();
                }
                if (type == typeof(System.Int32))
                {
                    // int.Parse works on the text form, so a stored "42" or a boxed 42L both give
                    // 42.
                    return int.Parse(data.ToString());
                }
                if (type == typeof(System.Boolean))
                {
                    // Convert.ChangeType accepts "True"/"False" strings and numbers, so "True"
                    // gives true, while the string "1" throws and ends as null.
                    return Convert.ChangeType(data, typeof(Boolean));
                }
                if (type == typeof(System.DateTime))
                {
                    // Parsed from text using the current culture's date rules.
                    return DateTime.Parse(data.ToString());
                }
                // Other targets go through IConvertible, e.g. the string "3.5" becomes 3.5 for a
                // double property.
                return Convert.ChangeType(data, type);
            }
            catch
            {
                return null;
            }
        }
  }
}
